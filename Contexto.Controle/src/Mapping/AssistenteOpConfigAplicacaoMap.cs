/*
 * Maps AssistenteOpConfigAplicacao onto OP_ASSIST_CONFIG_APLICACAO and ties each row to its owning
 * AssistenteOpConfig through a required one-to-many link.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class AssistenteOpConfigAplicacaoMap : EntityTypeConfiguration<AssistenteOpConfigAplicacao>
    {
        public AssistenteOpConfigAplicacaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("OP_ASSIST_CONFIG_APLICACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoConfig is the foreign key used by the relationship below, so this column and
            // the Config navigation describe the same link and must stay consistent.
            this.Property(t => t.CodigoConfig).HasColumnName("CODIGO_OP_ASSIST_CONFIG");
            this.Property(t => t.CodigoGrupoAplicacao).HasColumnName("CODIGO_GRUPO_APLICACAO");
            this.Property(t => t.CodigoAppDescanso).HasColumnName("CODIGO_APP_DESCANSO");
            this.Property(t => t.TempoExibirDescanso).HasColumnName("TEMPO_EXIBIR_DESCANSO");
            this.Property(t => t.Checked).HasColumnName("CHECKED");

            // Relationships
            this.HasRequired(t => t.Config)
                .WithMany(t => t.ConfigAplicacoes)
                .HasForeignKey(d => d.CodigoConfig);

        }
    }
}
