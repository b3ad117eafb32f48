using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps Operacoes to OPERACOES. Apagado is a required one-character fixed-length flag, so null
    /// or longer values fail validation.
    /// </summary>
    public class OperacoesMap : EntityTypeConfiguration<Operacoes>
    {
        public OperacoesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("OPERACOES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.BusAberturaPortaRfid).HasColumnName("BUS_ABERTURA_PORTA_RFID");
            this.Property(t => t.FusoHorarioVerao).HasColumnName("FUSOHORARIO_VERAO");
            this.Property(t => t.FusoHorarioOficial).HasColumnName("FUSOHORARIO_OFICIAL");
            // The property names say start and end of summer time, but the columns are the
            // server-side summer-time columns HORARIOVERAO_SERVIDOR_INICIO and
            // HORARIOVERAO_SERVIDOR_FIM.
            this.Property(t => t.HoraInicioVerao).HasColumnName("HORARIOVERAO_SERVIDOR_INICIO");
            this.Property(t => t.HoraFimVerao).HasColumnName("HORARIOVERAO_SERVIDOR_FIM");
            this.Property(t => t.Cor).HasColumnName("COR");
        }
    }
}
