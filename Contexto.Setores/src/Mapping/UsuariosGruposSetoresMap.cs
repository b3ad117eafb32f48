using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the links between users and sector groups to USUARIOS_GRUPOS_SETOR.
    /// </summary>
    public class UsuariosGruposSetoresMap : EntityTypeConfiguration<UsuarioGrupoSetor>
    {
        public UsuariosGruposSetoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("USUARIOS_GRUPOS_SETOR", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGOGRUPO");
        }
    }
}
