/*
 * Maps LinhasTerminais to the LINHAS_TERMINAIS table under the schema name Firebird. The map class
 * has no access modifier, so it is internal to its assembly.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;
using System.Data.Entity.Infrastructure.Annotations;

namespace Contexto.Terminais.Mapping
{
    class LinhaTerminalMap : EntityTypeConfiguration<LinhasTerminais>
    {
        public LinhaTerminalMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            // The database assigns CODIGO on insert, so a new LinhasTerminais gets its Codigo only
            // after SaveChanges.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            ToTable("LINHAS_TERMINAIS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");            
            // CodigoLinhasTabelas and CodigoGrupoEntidade are plain columns here; no relationship
            // to LinhasTabela or to any other entity is configured.
            Property(t => t.CodigoLinhasTabelas).HasColumnName("CODIGO_LINHAS_TABELAS");            
            Property(t => t.DescricaoTerminal).HasColumnName("DESCRICAO_TERMINAL");            
            Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGO_GRUPO_ENTIDADE");            
            Property(t => t.IdentificadorTerminal).HasColumnName("IDENTIFICADOR_TERMINAL");                                    
        }
    }
}
