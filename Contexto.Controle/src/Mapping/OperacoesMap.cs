/*
 * Maps Operacoes onto OPERACOES with a database-generated key, a required one-character Apagado
 * flag, and column names for every property, including the time-zone and daylight-saving fields.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class OperacoesMap : EntityTypeConfiguration<Operacoes>
    {
        public OperacoesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Apagado is required fixed-length text of length one, so a null value fails
            // validation on save, and the model declares the column as fixed length rather than
            // variable.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("OPERACOES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Unlike the other tables here, the company column has no underscore: CODIGOEMPRESA.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.BusAberturaPortaRfid).HasColumnName("BUS_ABERTURA_PORTA_RFID");

            this.Property(t => t.FusoHorarioVerao).HasColumnName("FUSOHORARIO_VERAO");
            this.Property(t => t.FusoHorarioOficial).HasColumnName("FUSOHORARIO_OFICIAL");
            // The start and end properties are named HoraInicioVerao and HoraFimVerao, but their
            // columns are HORARIOVERAO_SERVIDOR_INICIO and HORARIOVERAO_SERVIDOR_FIM.
            this.Property(t => t.HoraInicioVerao).HasColumnName("HORARIOVERAO_SERVIDOR_INICIO");
            this.Property(t => t.HoraFimVerao).HasColumnName("HORARIOVERAO_SERVIDOR_FIM");

            this.Property(t => t.Cor).HasColumnName("COR");
        }
    }
}
