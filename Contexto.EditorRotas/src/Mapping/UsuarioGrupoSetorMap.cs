using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    /// <summary>
    /// Pairs a user code with a group code. No relationships are mapped, so EF does not check
    /// either code.
    /// </summary>
    public class UsuarioGrupoSetorMap : EntityTypeConfiguration<UsuarioGrupoSetor>
    {
        public UsuarioGrupoSetorMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("USUARIOS_GRUPOS_SETOR", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            Property(t => t.CodigoGrupo).HasColumnName("CODIGOGRUPO");
        }
    }
}
