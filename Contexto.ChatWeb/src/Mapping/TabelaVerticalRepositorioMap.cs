/*
 * Maps TabelaVerticalRepositorio to TAB_VERT_REPOSITORIO. Each row carries a group, table and
 * field code plus a string and an integer value column. Apagado is a mandatory one-character flag,
 * and the other properties keep their conventions.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class TabelaVerticalRepositorioMap : EntityTypeConfiguration<TabelaVerticalRepositorio>
    {
        public TabelaVerticalRepositorioMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);
            
            // Table & Column Mappings
            ToTable("TAB_VERT_REPOSITORIO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            Property(t => t.CodigoCampo).HasColumnName("CODIGO_CAMPO");
            // A row can hold its value in VALOR_STRING or VALOR_INTEIRO; the mapping sets no rule
            // tying the two together.
            Property(t => t.ValorString).HasColumnName("VALOR_STRING");
            Property(t => t.ValorInteiro).HasColumnName("VALOR_INTEIRO");
        }
    }
}
