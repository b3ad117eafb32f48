/*
 * Maps demand log rows to DEMANDAS_LOG in the Firebird schema, with Codigo generated by the
 * database.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class DemandasLogMap : EntityTypeConfiguration<DemandaLog>
    {
        public DemandasLogMap()
        {
            HasKey(t => t.Codigo);

            ToTable("DEMANDAS_LOG", "Firebird");
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoDemanda is mapped only as a plain column. No relationship is configured, so EF
            // neither navigates nor enforces it.
            Property(t => t.CodigoDemanda).HasColumnName("CODIGO_DEMANDA");
            Property(t => t.Motivo).HasColumnName("MOTIVO");
        }
    }
}
