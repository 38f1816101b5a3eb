/*
 * Defines two EF Core contexts: one maps products, companies, commercial units and product-image
 * links, and one maps only images. Program points them at separate database files. Each context
 * applies its own configuration classes, so an entity is queryable only through the context that
 * configures it.
 */
using VelnoVel.Models;
using Microsoft.EntityFrameworkCore;

namespace VelnoVel.Configurations{

    public class ContextDataBase : DbContext
    {
        public ContextDataBase(DbContextOptions<ContextDataBase> options)
        : base(options){
        }

        /// <summary>
        /// Table names, keys, column names and relationships come from these configuration classes,
        /// not from conventions.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.ApplyConfiguration(new ProdutoConfiguration());
            modelBuilder.ApplyConfiguration(new EmpresaConfiguration());
            modelBuilder.ApplyConfiguration(new UnidadeComercialConfiguration());
            modelBuilder.ApplyConfiguration(new ProdutoImagensConfiguration());

        }

        public DbSet<Produto> Produtos { get; set; }
        public DbSet<Empresa> Empresas { get; set; }
        public DbSet<UnidadeComercial> UnidadesComerciais { get; set; }
        public DbSet<ProdutoImagens> ProdutoImagens { get; set; }

    }

    /// <summary>
    /// Kept as a separate context because Program points it at a different database file.
    /// </summary>
    public class ContextDataBaseAuxiliar : DbContext
    {
        public ContextDataBaseAuxiliar(DbContextOptions<ContextDataBaseAuxiliar> options)
        : base(options){
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.ApplyConfiguration(new ImagemConfiguration());

        }

        public DbSet<Imagem> Imagens { get; set; }

    }

}
