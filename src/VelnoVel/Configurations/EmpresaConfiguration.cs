/*
 * Maps Empresa to the EMPRESAS table, with EmpresaId as the single key read from column EMPRESA.
 */
using VelnoVel.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace VelnoVel.Configurations
{
    public class EmpresaConfiguration : IEntityTypeConfiguration<Empresa>
    {
        public void Configure(EntityTypeBuilder<Empresa> builder)
        {
            builder.ToTable("EMPRESAS");
            // This key is what FindAsync in EmpresasController looks up.
            builder.HasKey(e => e.EmpresaId);

            builder.Property(e => e.EmpresaId).HasColumnName("EMPRESA");
            builder.Property(e => e.Nome)     .HasColumnName("NOME");
            builder.Property(e => e.Fantasia) .HasColumnName("FANTASIA");
        }
    }
}
