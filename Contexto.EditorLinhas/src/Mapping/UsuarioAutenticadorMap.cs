using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps authenticator users. Only the key and column names are configured here, so lengths and
    /// nullability come from the property types and EF conventions.
    /// </summary>
    public class UsuarioAutenticadorMap : EntityTypeConfiguration<UsuarioAutenticador>
    {
        public UsuarioAutenticadorMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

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
