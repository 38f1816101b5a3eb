/*
 * Maps Imagem to the IMAGENS table, with the image bytes in column IMAGEM and an integer hash in
 * column HASH_IMAGEM.
 */
using VelnoVel.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace VelnoVel.Configurations{
    public class ImagemConfiguration : IEntityTypeConfiguration<Imagem>
    {
        public void Configure(EntityTypeBuilder<Imagem> builder)
        {

            builder.ToTable("IMAGENS");
            // A single-member anonymous type, so the key is simply IdImagem.
            builder.HasKey( i => new {
                i.IdImagem
                    }); // Definindo um campo chave para satisfazer o EntityFramework

            builder.Property(i => i.IdImagem)       .HasColumnName("ID_IMAGEM");
            builder.Property(i => i.ImagemBlob)     .HasColumnName("IMAGEM");
            builder.Property(i => i.HashImagem)     .HasColumnName("HASH_IMAGEM");
        }
    }
}
