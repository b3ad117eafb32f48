using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class TipoAcessoComponenteMap : EntityTypeConfiguration<TipoAcessoComponente>
    {
        public TipoAcessoComponenteMap()
        {
            this.HasKey(t => t.Codigo);

            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required, at most 250 characters. A null or longer value fails validation on
            // SaveChanges, and the column is TIPO_ACESSO_COMPONENTE.
            this.Property(t => t.Tipo)
                .IsRequired()
                .HasMaxLength(250); 

            this.ToTable("TIPOS_ACESSOS_COMPONENTES", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.Tipo).HasColumnName("TIPO_ACESSO_COMPONENTE");
        }
    }
}
