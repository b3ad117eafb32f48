/*
 * Maps ContestacaoJustificativaAnexo to CONTESTACAO_JUSTIFICATIVA_ANEXO in the Firebird schema. It
 * also links each attachment to exactly one required ContestacaoJustificativa, whose Anexos
 * collection lists them.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ContestacaoJustificativaAnexoMap : EntityTypeConfiguration<ContestacaoJustificativaAnexo>
    {
        public ContestacaoJustificativaAnexoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("CONTESTACAO_JUSTIFICATIVA_ANEXO", "Firebird");

            //Properts
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // This column is also the foreign key used by the relationship below, so both mappings
            // must stay on the same property.
            Property(t => t.CodigoJustificativa).HasColumnName("CODIGOCONTESTACAOJUSTIFICATIVA");
            Property(t => t.DataHora).HasColumnName("DATAHORA");
            Property(t => t.Anexo).HasColumnName("ANEXO");

            // Relationships
            this.HasRequired(t => t.ContestacaoJustificativa)
                .WithMany(t => t.Anexos)
                .HasForeignKey(d => d.CodigoJustificativa);
        }
    }
}
