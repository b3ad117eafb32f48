using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the links between users and control groups to USUARIOS_GRUPOSCONTROLE.
    /// </summary>
    public class UsuarioGrupoControleMap : EntityTypeConfiguration<UsuarioGrupoControle>
    {
        public UsuarioGrupoControleMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("USUARIOS_GRUPOSCONTROLE", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.CodigoGrupoControle).HasColumnName("CODIGOGRUPOCONTROLE");
        }
    }
}
