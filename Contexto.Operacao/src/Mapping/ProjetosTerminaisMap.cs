/*
 * Maps ProjetoTerminal to the PROJETOS_TERMINAIS table in the Firebird schema. Each row links to
 * at most one Projeto through CODIGO_PROJETO, and Projeto.ProjetosTerminais holds the other side.
 * A null CODIGO_PROJETO leaves Projeto unset.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class ProjetosTerminaisMap : EntityTypeConfiguration<ProjetoTerminal>
    {
        public ProjetosTerminaisMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity means the database assigns CODIGO on insert. EF leaves the column out of
            // the INSERT and reads the new value back, so a value set before saving is not stored.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("PROJETOS_TERMINAIS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGO_GRUPO_ENTIDADE");
            this.Property(t => t.CodigoProjeto).HasColumnName("CODIGO_PROJETO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Relationships
            this.HasOptional(t => t.Projeto)
                .WithMany(t => t.ProjetosTerminais)
                .HasForeignKey(d => d.CodigoProjeto);

        }
    }
}
