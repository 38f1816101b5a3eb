/*
 * Maps ProdutoImagens to PRODUTOS_IMAGEM. The key is company plus product code, while IdImagem and
 * OrdemImagem are plain columns. No relationship to Produto or to Imagem is configured here, and
 * Imagem belongs to the auxiliary context.
 */
using VelnoVel.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace VelnoVel.Configurations{

    public class ProdutoImagensConfiguration : IEntityTypeConfiguration<ProdutoImagens>
    {
        public void Configure(EntityTypeBuilder<ProdutoImagens> builder)
        {
            // Produto
            builder.ToTable("PRODUTOS_IMAGEM");
            builder.HasKey(p => new {
                Empresa             = p.Empresa,
                Codigo              = p.Codigo
            });

            // Propriedades e Mapeamento
            builder.Property(p => p.Empresa)            .HasColumnName("EMPRESA");
            builder.Property(p => p.Codigo)             .HasColumnName("PRO_CODIGO");
            // IdImagem is stored as a plain integer with no navigation.
            builder.Property(p => p.IdImagem)           .HasColumnName("ID_IMAGEM");
            builder.Property(p => p.OrdemImagem)        .HasColumnName("ORDEM_IMAGEM");

        }
    }
}
