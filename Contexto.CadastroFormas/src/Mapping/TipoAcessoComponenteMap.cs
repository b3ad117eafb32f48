/*
 * Maps TipoAcessoComponente onto the TIPOS_ACESSOS_COMPONENTES table in the Firebird schema, with
 * a database-generated Codigo and a required Tipo text.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class TipoAcessoComponenteMap : EntityTypeConfiguration<TipoAcessoComponente>
    {
        public TipoAcessoComponenteMap()
        {
            this.HasKey(t => t.Codigo);

            // Database generated config property: Codigo
            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Tipo may hold up to 250 characters. It is stored in the TIPO_ACESSO_COMPONENTE
            // column, not in one named TIPO.
            this.Property(t => t.Tipo)
                .IsRequired()
                .HasMaxLength(250); 

            this.ToTable("TIPOS_ACESSOS_COMPONENTES", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.Tipo).HasColumnName("TIPO_ACESSO_COMPONENTE");
            


        }
    }
}
