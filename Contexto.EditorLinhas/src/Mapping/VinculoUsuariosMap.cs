namespace Contexto.EditorLinhas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.EditorLinhas.Entidades;

    /// <summary>
    /// Links a UsuarioAutenticador to a UsuarioGis, with an active flag and a token. Both users are
    /// required, so neither code may be null.
    /// </summary>
    public class VinculoUsuariosMap : EntityTypeConfiguration<VinculoUsuarios>
    {
        public VinculoUsuariosMap()
        {
            this.HasKey(t => t.Codigo);

            this.ToTable("VINCULO_USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuarioAutenticador).HasColumnName("CODIGO_USUARIO_AUTENTICADOR");
            this.Property(t => t.CodigoUsuarioGis).HasColumnName("CODIGO_USUARIO_GIS");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.Token).HasColumnName("TOKEN");
            this.HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.VinculoUsuarios)
                .HasForeignKey(d => d.CodigoUsuarioAutenticador);

            this.HasRequired(t => t.UsuarioGis)
                .WithMany(t => t.VinculoUsuarios)
                .HasForeignKey(d => d.CodigoUsuarioGis);
        }
    }
}
