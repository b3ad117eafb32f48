/*
 * Maps ProjetoLinha to PROJETOS_LINHAS with identity key Codigo, an identifier, a description and
 * an Apagado value. The optional Projeto relationship uses CodigoProjeto, so a line may exist
 * without a project, and it fills Projeto.ProjetosLinhas; ProjetosEnlacesMap adds each line's
 * ProjetoEnlaces.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class ProjetosLinhasMap : EntityTypeConfiguration<ProjetoLinha>
    {
        public ProjetosLinhasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            this.ToTable("PROJETOS_LINHAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoProjeto may be null because the relationship below is optional.
            this.Property(t => t.CodigoProjeto).HasColumnName("CODIGO_PROJETO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Relationships
            this.HasOptional(t => t.Projeto)
                .WithMany(t => t.ProjetosLinhas)
                .HasForeignKey(d => d.CodigoProjeto);
        }
    }
}
