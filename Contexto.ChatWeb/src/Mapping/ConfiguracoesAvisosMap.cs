/*
 * Describes to Entity Framework how ConfiguracoesAvisos rows are stored in table
 * CHATWEB_CONFIGURACOES_AVISOS under schema name "Firebird". It sets a key that the database
 * generates on insert, marks which flag columns are mandatory single-character fields, and gives
 * the column name for each property. The constructor does all of the configuration, so these rules
 * take effect whenever an instance of this map is added to a model.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class ConfiguracoesAvisosMap : EntityTypeConfiguration<ConfiguracoesAvisos>
    {
        public ConfiguracoesAvisosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The three sound-alert flags are non-null, fixed-length and one character wide; the
            // color properties get no such limits here, so they keep Entity Framework's
            // conventions.
            Property(t => t.AvisoSonoroAlertaCritico).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.AvisoSonoroAlerta).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.AvisoSonoroChat).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            ToTable("CHATWEB_CONFIGURACOES_AVISOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.CorAlertaCritico).HasColumnName("COR_ALERTA_CRITICO");
            Property(t => t.AvisoSonoroAlertaCritico).HasColumnName("AVISO_SONORO_ALERTA_CRITICO");
            Property(t => t.CorAlerta).HasColumnName("COR_ALERTA");
            Property(t => t.AvisoSonoroAlerta).HasColumnName("AVISO_SONORO_ALERTA");
            Property(t => t.CorChat).HasColumnName("COR_CHAT");
            Property(t => t.AvisoSonoroChat).HasColumnName("AVISO_SONORO_CHAT");
            Property(t => t.CorChatEmUso).HasColumnName("COR_CHAT_EM_USO");
        }
    }
}
