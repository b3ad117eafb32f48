/*
 * Configures how Entity Framework maps DispositivoEventoParam to the DISPOSITIVOS_EVENTOS_PARAM
 * table under the Firebird schema, setting the key, column names and sizes, and tying each row to
 * one parent DispositivoEvento.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class DispositivosEventosParansMap : EntityTypeConfiguration<DispositivoEventoParam>
    {
        public DispositivosEventosParansMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity means the database assigns Codigo on insert, so a value set in code is not
            // sent.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS_EVENTOS_PARAM", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // This column is also the foreign key used by the required relationship below.
            this.Property(t => t.CodigoDispositivoEventos).HasColumnName("CODIGODISPOSITIVOEVENTOS");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Posicao).HasColumnName("POSICAO");

            // Relationships
            this.HasRequired(t => t.DispositivoEvento)
                .WithMany(t => t.DispositivosEventosParans)
                .HasForeignKey(d => d.CodigoDispositivoEventos);
        }
    }
}
