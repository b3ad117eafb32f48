using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    /// <summary>
    /// Maps the view VIEW_USUARIO_LINHAS. EF identifies rows by Codigo alone, so view rows that
    /// share a Codigo are materialized as one entity.
    /// </summary>
    public class UsuarioLinhasMap : EntityTypeConfiguration<UsuarioLinhas>
    {
        public UsuarioLinhasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("VIEW_USUARIO_LINHAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.CodigoVinculacao).HasColumnName("CODIGO_VINCULACAO");
        }
    }
}
