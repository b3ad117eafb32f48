/*
 * Maps TabelasVerticais to VIEW_TABELAS_VERTICAIS in the Firebird schema, with CODIGO_GRUPO alone
 * as the key.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class TabelasVerticaisMap : EntityTypeConfiguration<TabelasVerticais>
    {
        public TabelasVerticaisMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoGrupo);
            
            // Table & Column Mappings
            this.ToTable("VIEW_TABELAS_VERTICAIS", "Firebird");
            // Because the key is CODIGO_GRUPO only, each group code must identify one row. EF
            // resolves rows with equal keys to the same tracked instance.
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
