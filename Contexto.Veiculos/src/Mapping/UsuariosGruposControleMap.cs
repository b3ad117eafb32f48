using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class UsuariosGruposControleMap : EntityTypeConfiguration<UsuarioGrupoControle>
    {
        public UsuariosGruposControleMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("USUARIOS_GRUPOSCONTROLE", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // This is a link row between a user and a control group. No relationship is
            // configured, so only the codes are loaded.
            Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            Property(t => t.CodigoGrupoControle).HasColumnName("CODIGOGRUPOCONTROLE");
        }
    }
}
