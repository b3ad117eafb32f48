/*
 * Entity Framework mapping of TabelaVertical onto TABELAS_VERTICAIS under the schema name
 * "Firebird", keyed by Codigo, with each scalar property bound to an upper-case column. The
 * navigation collections get no configuration here; VinculacaoTabelaMap sets up the parent and
 * child links from the other side.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades.TabelasVerticais;

namespace Contexto.Controle.Mapping.TabelasVerticais
{
    public class TabelasVerticaisMap : EntityTypeConfiguration<TabelaVertical>
    {
        public TabelasVerticaisMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("TABELAS_VERTICAIS", "Firebird");

            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.NomeAmigavel).HasColumnName("NOME_AMIGAVEL");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.Apagado).HasColumnName("APAGADO");

        }
    }
}
