/*
 * Maps Produto to PRODUTOS and links it to its company and to its commercial units. A product is
 * identified by company plus product code, and that same pair is the principal key its units point
 * at. The INATIVO flag is stored as a one-letter string and converted to bool.
 */
using VelnoVel.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace VelnoVel.Configurations{

    public class ProdutoConfiguration : IEntityTypeConfiguration<Produto>
    {
        public void Configure(EntityTypeBuilder<Produto> builder)
        {

            // Converts false to "N" and true to "S".
            var BoolToStringConverter = new BoolToStringConverter("N", "S");

            // Produto
            builder.ToTable("PRODUTOS");
            // A product code is unique only within a company, so both columns form the key.
            builder.HasKey(p => new {
                p.EmpresaId,
                p.Codigo});

            // Propriedades e Mapeamento
            builder.Property(p => p.EmpresaId)          .HasColumnName("EMPRESA");
            builder.Property(p => p.Codigo)             .HasColumnName("PRO_CODIGO");
            builder.Property(p => p.CodigoBarras)       .HasColumnName("CODIGO_BARRAS");
            builder.Property(p => p.Descricao)          .HasColumnName("PRO_DESCRICAO");
            builder.Property(p => p.EstoqueDisponivel)  .HasColumnName("ESTOQUE_DISPONIVEL");
            // UnidadeEstoque is the fallback Produto.UnidadePadrao uses when no unit is flagged as
            // default.
            builder.Property(p => p.UnidadeEstoque)     .HasColumnName("UNIDADE");
            
            builder.Property(p => p.Inativo)            .HasColumnName("INATIVO")
                    .HasConversion(BoolToStringConverter);

            // Many products share one company through EmpresaId; the units relationship below uses
            // the same EmpresaId and Codigo pair as its principal key.
            builder.HasOne(p => p.Empresa)
                .WithMany()
                .HasForeignKey(p => p.EmpresaId);

            /*
            ======== Configurando Relacionamento de UnidadesComerciais ========
             HasMany indica que um Produto pode ter várias UnidadesComerciais.
             WithOne indica que cada UnidadeComercial está relacionada a um único Produto.
            */
            builder.HasMany(p => p.UnidadesComerciais)
                .WithOne(uc => uc.Produto)
                .HasForeignKey(uc => new { UCEmpresa = uc.UCEmpresa, UCProdutoCodigo = uc.UCProdutoCodigo })
                .HasPrincipalKey(p => new { p.EmpresaId, p.Codigo });
        }
    }
}
