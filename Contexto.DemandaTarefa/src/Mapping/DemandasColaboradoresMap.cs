/*
 * Maps demand collaborator records to DEMANDAS_COLABORADORES in the Firebird schema with a
 * database-generated key. Each record is tied to its demand through CodigoDemanda.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class DemandasColaboradoresMap : EntityTypeConfiguration<DemandaColaborador>
    {
        public DemandasColaboradoresMap()
        {
            HasKey(t => t.Codigo);

            ToTable("DEMANDAS_COLABORADORES", "Firebird");
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoDemanda).HasColumnName("CODIGO_DEMANDA");
            Property(t => t.MatriculaColaborador).HasColumnName("MATRICULA_COLABORADOR");
            Property(t => t.NomeColaborador).HasColumnName("NOME_COLABORADOR");
            Property(t => t.DataHora).HasColumnName("DATA_HORA");
            // The property and column names differ here: TipoAcao is stored in the TIPO column.
            Property(t => t.TipoAcao).HasColumnName("TIPO");
            Property(t => t.Guid).HasColumnName("GUID");

            // Required relationship: a record cannot be saved without an existing demand, and it
            // appears in that demand's ColaboradoresDemanda collection.
            HasRequired(a => a.Demanda)
                .WithMany(o => o.ColaboradoresDemanda)
                .HasForeignKey(c => c.CodigoDemanda);
        }
    }
}
