/*
 * Maps TarefaApontamentoFoto onto the TAREFAS_APONTAMENTOS_FOTOS table in the Firebird schema, in
 * the same shape as the demand photo mapping but without a RELATORIO column. Being internal, the
 * class can only be constructed from within its own assembly.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.DemandaTarefa.Mapping
{
    internal class TarefasApontamentosFotosMap : EntityTypeConfiguration<TarefaApontamentoFoto>
    {
        public TarefasApontamentosFotosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("TAREFAS_APONTAMENTOS_FOTOS", "Firebird");
            // The column name and the identity option are set in separate calls on the same
            // property. Both settings apply whatever their order, so inserts leave CODIGO to the
            // database.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");

            // Autoincremento
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Data).HasColumnName("DATA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Endereco).HasColumnName("ENDERECO");
            this.Property(t => t.CodigoTipoServico).HasColumnName("CODIGO_TIPO_SERVICO");
            this.Property(t => t.CodigoSubTipoServico).HasColumnName("CODIGO_SUB_TIPO_SERVICO");
            // This is the foreign key of the required relationship below. Each photo points at one
            // ApontamentoTarefa, which lists its photos in FotoTarefas.
            this.Property(t => t.CodigoApontamentoTarefa).HasColumnName("CODIGO_APONTAMENTO_TAREFA");
            this.Property(t => t.Url).HasColumnName("URL");
            this.Property(t => t.EnderecoProspectado).HasColumnName("ENDERECO_PROSPECTADO"); 
            
            // Relationships
            this.HasRequired(t => t.ApontamentoTarefa)
                .WithMany(t => t.FotoTarefas)
                .HasForeignKey(d => d.CodigoApontamentoTarefa);
        }
    }
}
