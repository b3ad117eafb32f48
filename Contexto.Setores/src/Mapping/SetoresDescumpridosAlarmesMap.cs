/*
 * Maps SetoresDescumpridosAlarmes to SETORES_DESCUMPRIDOS_ALARMES in the Firebird schema, with
 * Codigo as a key the application assigns. The date properties go to columns whose names partly
 * differ from the property names.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class SetoresDescumpridosAlarmesMap : EntityTypeConfiguration<SetoresDescumpridosAlarmes>
    {
        public SetoresDescumpridosAlarmesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // With generation turned off, inserts send whatever Codigo holds, so it must be set to
            // an unused value first.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);      

            // Table & Column Mappings
            this.ToTable("SETORES_DESCUMPRIDOS_ALARMES", "Firebird");           

            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            // DataHoraNaoExecucao is stored in DATA_NAO_EXECUCAO, whose name lacks HORA, unlike
            // the two columns below.
            this.Property(t => t.DataHoraNaoExecucao).HasColumnName("DATA_NAO_EXECUCAO");
            this.Property(t => t.DataHoraProcessamento).HasColumnName("DATAHORA_PROCESSAMENTO");
            this.Property(t => t.DataHoraTratamento).HasColumnName("DATAHORA_TRATAMENTO");
            this.Property(t => t.Status).HasColumnName("STATUS");    
        }
    }
}
