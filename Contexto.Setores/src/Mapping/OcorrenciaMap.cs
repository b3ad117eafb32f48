/*
 * Maps Ocorrencia onto the OCORRENCIA table in the "Firebird" schema, with a database-generated
 * Codigo key and length limits on its text columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class OcorrenciaMap : EntityTypeConfiguration<Ocorrencia>
    {
        public OcorrenciaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Titulo)
                .HasMaxLength(64);

            this.Property(t => t.Observacao)
                .HasMaxLength(250);

            // Status must be present and exactly one character wide. A null Status stops
            // SaveChanges with a validation error.
            this.Property(t => t.Status)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("OCORRENCIA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            this.Property(t => t.Titulo).HasColumnName("TITULO");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.DataOcorrencia).HasColumnName("DATA_OCORRENCIA");
            this.Property(t => t.Status).HasColumnName("STATUS");
            // CodigoSetor and CodigoSetorCumprimento are mapped here only as plain column values.
            // This class declares no navigation or foreign-key relationship for them, so EF does
            // not check them against any other table.
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGO_SETOR");
            this.Property(t => t.CodigoSetorCumprimento).HasColumnName("CODIGO_SETOR_CUMPRIMENTO");
        }
    }
}
