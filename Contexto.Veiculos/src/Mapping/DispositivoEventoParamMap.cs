/*
 * Maps event parameters onto DISPOSITIVOS_EVENTOS_PARAM in the Firebird schema. Each parameter has
 * a generated key, a required one-character Apagado flag and a required link to its
 * DispositivoEvento.
 */
namespace Contexto.Veiculos.Mapping
{
    public class DispositivoEventoParamMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Entidades.DispositivoEventoParam>
    {
        public DispositivoEventoParamMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // IsRequired makes Apagado non-nullable, and a fixed length of 1 makes it a
            // single-character column.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS_EVENTOS_PARAM", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // Unlike the other columns, CODIGODISPOSITIVOEVENTOS has no underscores, and it is the
            // foreign key used in the relationship below.
            this.Property(t => t.CodigoDispositivoEventos).HasColumnName("CODIGODISPOSITIVOEVENTOS");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Posicao).HasColumnName("POSICAO");

            // Relationships
            this.HasRequired(t => t.DispositivoEvento)
                .WithMany(t => t.DispositivosEventosParans)
                .HasForeignKey(t => t.CodigoDispositivoEventos);

        }
    }
}
