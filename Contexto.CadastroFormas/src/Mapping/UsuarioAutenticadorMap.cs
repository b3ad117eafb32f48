using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    /// <summary>
    /// Maps UsuarioAutenticador. No lengths or required rules are set here, unlike UsuarioMap, so
    /// EF validation adds nothing for these columns.
    /// </summary>
    public class UsuarioAutenticadorMap : EntityTypeConfiguration<UsuarioAutenticador>
    {
        public UsuarioAutenticadorMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("USUARIOS_AUTENTICADOR", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Nome).HasColumnName("NOME");
            this.Property(t => t.Login).HasColumnName("LOGIN");
            this.Property(t => t.Senha).HasColumnName("SENHA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Bloqueado).HasColumnName("BLOQUEADO");
            this.Property(t => t.Supervisor).HasColumnName("SUPERVISOR");
            this.Property(t => t.Guid).HasColumnName("GUID");
        }
    }
}
