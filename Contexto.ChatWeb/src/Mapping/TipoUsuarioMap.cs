/*
 * Maps TipoUsuario to CHATWEB_TIPO_USUARIO with an identity key and a description; the inverse
 * sides of its message relationships are configured in MensagemMap and MensagemVisualizacaoMap.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class TipoUsuarioMap : EntityTypeConfiguration<TipoUsuario>
    {
        public TipoUsuarioMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("CHATWEB_TIPO_USUARIO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
