using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Read from VIEW_TERMINAIS_LINHAS with no relationships. CODIGO must be unique across the
    /// view's rows because EF tracks entities by key.
    /// </summary>
    public class TerminaisLinhasMap : EntityTypeConfiguration<TerminaisLinhas>
    {
        public TerminaisLinhasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("VIEW_TERMINAIS_LINHAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
        }
    }
}
