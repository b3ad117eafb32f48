using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    /// <summary>
    /// Maps Operacoes onto OPERACOES; only the code and the description are read here.
    /// </summary>
    public class OperacoesMap : EntityTypeConfiguration<Operacoes>
    {
        public OperacoesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("OPERACOES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
