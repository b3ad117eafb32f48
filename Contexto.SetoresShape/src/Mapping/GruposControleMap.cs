using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    /// <summary>
    /// Maps GruposControle onto GRUPOSCONTROLE.
    /// </summary>
    public class GruposControleMap : EntityTypeConfiguration<GruposControle>
    {
        public GruposControleMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("GRUPOSCONTROLE", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Multigrupo).HasColumnName("MULTIGRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // CODIGOEMPRESA is text in this table while the property is an int, and the table has
            // no CHAVE_ESTRANGEIRA column, so neither property is read from the database.
            this.Ignore(t => t.CodigoEmpresa);
            this.Ignore(t => t.ChaveEstrangeira);
        }
    }
}
