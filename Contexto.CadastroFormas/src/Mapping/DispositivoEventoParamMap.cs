/*
 * Maps DispositivoEventoParam to DISPOSITIVOS_EVENTOS_PARAM in the Firebird schema, with an
 * identity key, a one-character Apagado flag and a required link to its DispositivoEvento.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class DispositivoEventoParamMap : EntityTypeConfiguration<DispositivoEventoParam>
    {
        public DispositivoEventoParamMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            //Propriedades
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado must be present and is stored as a fixed single character.
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS_EVENTOS_PARAM", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // CODIGODISPOSITIVOEVENTOS is the non-nullable foreign key of the required
            // DispositivoEvento link, which lists its parameters in DispositivosEventosParans.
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
