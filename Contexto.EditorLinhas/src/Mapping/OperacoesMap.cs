using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Operacoes is referenced from OperacaoTecnologia and LinhaTerminal, but those relationships
    /// are configured on their side.
    /// </summary>
    public class OperacoesMap : EntityTypeConfiguration<Operacoes>
    {
        public OperacoesMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Required single fixed character. A null fails validation on SaveChanges.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("OPERACOES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.BusAberturaPortaRfid).HasColumnName("BUS_ABERTURA_PORTA_RFID");
            this.Property(t => t.FusoHorarioVerao).HasColumnName("FUSOHORARIO_VERAO");
            this.Property(t => t.FusoHorarioOficial).HasColumnName("FUSOHORARIO_OFICIAL");
            // HoraInicioVerao and HoraFimVerao map to HORARIOVERAO_SERVIDOR_INICIO and
            // HORARIOVERAO_SERVIDOR_FIM. The columns carry a SERVIDOR qualifier the property names
            // omit.
            this.Property(t => t.HoraInicioVerao).HasColumnName("HORARIOVERAO_SERVIDOR_INICIO");
            this.Property(t => t.HoraFimVerao).HasColumnName("HORARIOVERAO_SERVIDOR_FIM");
            this.Property(t => t.Cor).HasColumnName("COR");
        }
    }
}
