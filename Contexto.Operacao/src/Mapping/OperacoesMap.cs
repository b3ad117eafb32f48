/*
 * Maps the Operacoes entity to the OPERACOES table in the Firebird schema: identity key Codigo, a
 * required one-character Apagado flag, and column names for the company, description, RFID
 * door-opening, time zone and daylight-saving fields. No relationship is set here; the link to
 * OperacaoTecnologia rows is configured from the dependent side in OperacoesTecnologiasMap, which
 * EF6 accepts as the whole relationship.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class OperacoesMap : EntityTypeConfiguration<Operacoes>
    {
        public OperacoesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Properties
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
            // HoraInicioVerao and HoraFimVerao are stored under the HORARIOVERAO_SERVIDOR_ column
            // names rather than names matching the properties.
            this.Property(t => t.HoraInicioVerao).HasColumnName("HORARIOVERAO_SERVIDOR_INICIO");
            this.Property(t => t.HoraFimVerao).HasColumnName("HORARIOVERAO_SERVIDOR_FIM");
            this.Property(t => t.Cor).HasColumnName("COR");                       
        }
    }
}
