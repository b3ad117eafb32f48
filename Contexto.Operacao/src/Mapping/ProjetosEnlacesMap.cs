/*
 * Maps ProjetoEnlace to PROJETOS_ENLACES with identity key Codigo, pairing an initial and a final
 * group code and identifier with the link's own identifier and an Apagado value. Every link must
 * belong to a ProjetoLinha: the required relationship uses CodigoProjetoLinha and fills
 * ProjetoLinha.ProjetoEnlaces, completing the Projeto to ProjetoLinha to ProjetoEnlace chain set
 * up across these maps.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class ProjetosEnlacesMap : EntityTypeConfiguration<ProjetoEnlace>
    {
        public ProjetosEnlacesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            this.ToTable("PROJETOS_ENLACES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupoInicial).HasColumnName("CODIGO_GRUPO_INICIAL");
            this.Property(t => t.CodigoGrupoFinal).HasColumnName("CODIGO_GRUPO_FINAL");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.IdentificadorEnlace).HasColumnName("IDENTIFICADOR_ENLACE");
            this.Property(t => t.IdentificadorInicial).HasColumnName("IDENTIFICADOR_INICIAL");
            this.Property(t => t.IdentificadorFinal).HasColumnName("IDENTIFICADOR_FINAL");

            // CodigoProjetoLinha is the foreign key used below, so it must hold the Codigo of an
            // existing PROJETOS_LINHAS row.
            this.Property(t => t.CodigoProjetoLinha).HasColumnName("CODIGO_PROJETO_LINHA");

            // Relationships
            this.HasRequired(t => t.ProjetoLinha)
                .WithMany(t => t.ProjetoEnlaces)
                .HasForeignKey(d => d.CodigoProjetoLinha);
        }
    }
}
