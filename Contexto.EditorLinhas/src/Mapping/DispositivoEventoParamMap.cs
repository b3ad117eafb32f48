using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class DispositivoEventoParamMap : EntityTypeConfiguration<DispositivoEventoParam>
    {
        public DispositivoEventoParamMap()
        {
            this.HasKey(t => t.Codigo);

            // Database-assigned key.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Model rule: required, one fixed character. Null or longer values break it.
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            this.ToTable("DISPOSITIVOS_EVENTOS_PARAM", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoDispositivoEventos).HasColumnName("CODIGODISPOSITIVOEVENTOS");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Posicao).HasColumnName("POSICAO");

            // Required parent. Nothing here makes Posicao unique within one DispositivoEvento.
            this.HasRequired(t => t.DispositivoEvento)
                .WithMany(t => t.DispositivosEventosParans)
                .HasForeignKey(t => t.CodigoDispositivoEventos);
        }
    }
}
