/*
 * Maps Tarefa onto the TAREFAS table in the Firebird schema with a database-generated key and
 * column names for the sector, region, team, time, status and company fields. It also adds a
 * required link from each task to its Empresa through CODIGO_EMPRESA.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.DemandaTarefa.Mapping
{
    public class TarefasMap : EntityTypeConfiguration<Tarefa>
    {
        public TarefasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("TAREFAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");

            // Autoincremento
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // StatusAgendamento must be present and at most one character long. Unlike the
            // one-character flags in the other mappings, it is not marked fixed-length, so it is
            // declared as a variable-length column.
            this.Property(t => t.StatusAgendamento)
                .IsRequired()
                .HasMaxLength(1);

            this.Property(t => t.CodigoMacroSetor).HasColumnName("CODIGO_MACRO_SETOR");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGO_SETOR");
            this.Property(t => t.CodigoRegiao).HasColumnName("CODIGO_REGIAO");
            this.Property(t => t.CodigoBairro).HasColumnName("CODIGO_BAIRRO");
            this.Property(t => t.CodigoFiscal).HasColumnName("CODIGO_FISCAL");
            this.Property(t => t.CodigoEquipe).HasColumnName("CODIGO_EQUIPE");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATA_HORA_FIM");
            this.Property(t => t.DataHoraEnviado).HasColumnName("DATA_HORA_ENVIADO");
            // Status and NomeStatus are mapped as two independent columns, so nothing in this
            // mapping keeps the name consistent with the code.
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.NomeStatus).HasColumnName("NOME_STATUS");
            this.Property(t => t.StatusAgendamento).HasColumnName("STATUS_AGENDAMENTO");
            this.Property(t => t.QuantidadeApontamentos).HasColumnName("QTD_APONTAMENTOS");
            // CodigoEmpresa is also the foreign key of the required Empresa relationship below. A
            // task's company code must therefore match an existing company, whose Tarefas
            // collection then includes the task.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");            
            this.Property(t => t.Guid).HasColumnName("GUID");

            // Relationships
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Tarefas)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
