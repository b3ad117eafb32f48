using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class OperacoesMap : EntityTypeConfiguration<Operacoes>
    {
        public OperacoesMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado must be one non-null character, and saving with a null value fails Entity
            // Framework validation.
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // This mirrors the OPERACOES mapping in Contexto.Veiculos, so a column change must be
            // applied to both.
            ToTable("OPERACOES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.BusAberturaPortaRfid).HasColumnName("BUS_ABERTURA_PORTA_RFID");
            Property(t => t.FusoHorarioVerao).HasColumnName("FUSOHORARIO_VERAO");
            Property(t => t.FusoHorarioOficial).HasColumnName("FUSOHORARIO_OFICIAL");
            // The summer-time bounds come from the HORARIOVERAO_SERVIDOR columns, whose names
            // differ from the properties.
            Property(t => t.HoraInicioVerao).HasColumnName("HORARIOVERAO_SERVIDOR_INICIO");
            Property(t => t.HoraFimVerao).HasColumnName("HORARIOVERAO_SERVIDOR_FIM");
            Property(t => t.Cor).HasColumnName("COR");
        }
    }
}
