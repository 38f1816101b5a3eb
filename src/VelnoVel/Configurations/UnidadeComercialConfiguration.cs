/*
 * Maps UnidadeComercial to PRODUTOS_UNIDADES_COMERCIAIS, with company and product code as the
 * columns that tie each row to its Produto. Two yes/no columns are stored as "S"/"N" strings and
 * converted to bool.
 */
using VelnoVel.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace VelnoVel.Configurations{

    public class UnidadeComercialConfiguration : IEntityTypeConfiguration<UnidadeComercial>
    {
        public void Configure(EntityTypeBuilder<UnidadeComercial> builder)
        {

            // Converts false to "N" and true to "S", as in ProdutoConfiguration.
            var BoolToStringConverter = new BoolToStringConverter("N", "S");

            // Unidade Comercial
            builder.ToTable("PRODUTOS_UNIDADES_COMERCIAIS"); 
            // Four-part key, so the same unit name under one product is a distinct row for each
            // different Fator; Fator is a double, so key matching compares floating values
            // exactly.
            builder.HasKey(uc => new {
                UCEmpresa = uc.UCEmpresa,
                UCProdutoCodigo = uc.UCProdutoCodigo,
                Unidade = uc.Unidade,
                Fator = uc.Fator
            });

            // Propriedades e Mapeamento
            builder.Property(uc => uc.UCEmpresa)       .HasColumnName("EMPRESA");
            // EMPRESA and PRO_CODIGO are the foreign key ProdutoConfiguration matches to Produto's
            // EmpresaId and Codigo.
            builder.Property(uc => uc.UCProdutoCodigo) .HasColumnName("PRO_CODIGO");
            builder.Property(uc => uc.CodigoBarras)    .HasColumnName("CODIGO_BARRAS");
            builder.Property(uc => uc.Unidade)         .HasColumnName("UNIDADE");
            builder.Property(uc => uc.Fator)           .HasColumnName("FATOR");
            builder.Property(uc => uc.Preco)           .HasColumnName("PRECO");
            // Padrao marks the unit Produto.UnidadePadrao returns first.
            builder.Property(uc => uc.Padrao)          .HasColumnName("PADRAO")
                    .HasConversion(BoolToStringConverter);
            builder.Property(uc => uc.EhPromocao)      .HasColumnName("PROMOCAO")
                    .HasConversion(BoolToStringConverter);
            // PROMOCAO_VALOR is mapped with no conversion, whatever the EhPromocao flag holds.
            builder.Property(uc => uc.PromocaoPreco)   .HasColumnName("PROMOCAO_VALOR");

        }
    }
}
