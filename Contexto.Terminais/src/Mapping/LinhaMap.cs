/*
 * Maps Linha to the LINHAS table under the schema name Firebird and names only the key, APAGADO
 * and ATIVO columns. Any other mapped Linha property keeps EF's default column name, which is the
 * property name.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;
using System.Data.Entity.Infrastructure.Annotations;

namespace Contexto.Terminais.Mapping
{
    public class LinhaMap : EntityTypeConfiguration<Linha>
    {

        public LinhaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            ToTable("LINHAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Ativo).HasColumnName("ATIVO");
        }
    }
}
