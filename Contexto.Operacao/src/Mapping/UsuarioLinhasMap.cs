/*
 * Maps the UsuarioLinhas entity onto the VIEW_USUARIO_LINHAS view in the Firebird schema. It gives
 * each property its column name and declares no relationships.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class UsuarioLinhasMap : EntityTypeConfiguration<UsuarioLinhas>
    {
        public UsuarioLinhasMap()
        {
            // EF needs a key even for a view, and it tracks rows by Codigo, so Codigo must be
            // unique across the view's results.
            this.HasKey(t => t.Codigo);

            this.ToTable("VIEW_USUARIO_LINHAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.CodigoVinculacao).HasColumnName("CODIGO_VINCULACAO");
        }
    }
}
