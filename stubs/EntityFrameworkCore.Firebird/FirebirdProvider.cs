// Stand-in for the EF Core Firebird provider (not served by the NuGet registry here): a minimal
// relational provider that opens FirebirdSql.Data.FirebirdClient connections and sends EF's queries
// to the real Firebird server. Only what reading needs: no migrations, no database creation.
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.EntityFrameworkCore
{
    public static class FirebirdDbContextOptionsExtensions
    {
        public static DbContextOptionsBuilder UseFirebird(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            var extension = optionsBuilder.Options.FindExtension<FirebirdOptionsExtension>() ?? new FirebirdOptionsExtension();
            ((IDbContextOptionsBuilderInfrastructure)optionsBuilder).AddOrUpdateExtension(
                (FirebirdOptionsExtension)extension.WithConnectionString(connectionString));
            return optionsBuilder;
        }
    }

    public class FirebirdOptionsExtension : RelationalOptionsExtension
    {
        private DbContextOptionsExtensionInfo? _info;

        public FirebirdOptionsExtension() { }

        private FirebirdOptionsExtension(FirebirdOptionsExtension copyFrom) : base(copyFrom) { }

        public override DbContextOptionsExtensionInfo Info => _info ??= new ExtensionInfo(this);

        protected override RelationalOptionsExtension Clone() => new FirebirdOptionsExtension(this);

        public override void ApplyServices(IServiceCollection services)
            => new EntityFrameworkRelationalServicesBuilder(services)
                .TryAdd<LoggingDefinitions, FirebirdLoggingDefinitions>()
                .TryAdd<IDatabaseProvider, DatabaseProvider<FirebirdOptionsExtension>>()
                .TryAdd<IRelationalTypeMappingSource, FirebirdTypeMappingSource>()
                .TryAdd<ISqlGenerationHelper, RelationalSqlGenerationHelper>()
                .TryAdd<IRelationalConnection, FirebirdRelationalConnection>()
                .TryAdd<IUpdateSqlGenerator, FirebirdUpdateSqlGenerator>()
                .TryAdd<IModificationCommandBatchFactory, FirebirdModificationCommandBatchFactory>()
                .TryAdd<IProviderConventionSetBuilder, FirebirdConventionSetBuilder>()
                .TryAddCoreServices();

        private sealed class ExtensionInfo(IDbContextOptionsExtension extension) : RelationalExtensionInfo(extension)
        {
            public override void PopulateDebugInfo(IDictionary<string, string> debugInfo) { }
        }
    }

    internal class FirebirdLoggingDefinitions : RelationalLoggingDefinitions { }

    internal class FirebirdTypeMappingSource(TypeMappingSourceDependencies dependencies, RelationalTypeMappingSourceDependencies relationalDependencies)
        : RelationalTypeMappingSource(dependencies, relationalDependencies)
    {
        /// <summary>
        /// Only int, double, string and byte[] get a store type here and every other CLR type gives
        /// null; the real Firebird provider also maps types such as long, decimal, bool and
        /// DateTime, and sizes VARCHAR from the declared length instead of one fixed length.
        /// </summary>
        protected override RelationalTypeMapping? FindMapping(in RelationalTypeMappingInfo mappingInfo)
            => mappingInfo.ClrType == typeof(int) ? new IntTypeMapping("INTEGER")
            : mappingInfo.ClrType == typeof(double) ? new DoubleTypeMapping("DOUBLE PRECISION")
            : mappingInfo.ClrType == typeof(string) ? new StringTypeMapping("VARCHAR(8191)", DbType.String)
            : mappingInfo.ClrType == typeof(byte[]) ? new ByteArrayTypeMapping("BLOB SUB_TYPE BINARY")
            : null;
    }

    internal class FirebirdRelationalConnection(RelationalConnectionDependencies dependencies) : RelationalConnection(dependencies)
    {
        protected override DbConnection CreateDbConnection() => new FbConnection(ConnectionString);
    }

    internal class FirebirdUpdateSqlGenerator(UpdateSqlGeneratorDependencies dependencies) : UpdateSqlGenerator(dependencies) { }

    internal class FirebirdModificationCommandBatchFactory(ModificationCommandBatchFactoryDependencies dependencies) : IModificationCommandBatchFactory
    {
        public ModificationCommandBatch Create() => new SingularModificationCommandBatch(dependencies);
    }

    internal class FirebirdConventionSetBuilder(ProviderConventionSetBuilderDependencies dependencies, RelationalConventionSetBuilderDependencies relationalDependencies)
        : RelationalConventionSetBuilder(dependencies, relationalDependencies) { }
}
