/*
 * Maps Conversa to table CHATWEB_CONVERSA under schema "Firebird", with a database-generated key
 * and an explicit column name for each of its four properties.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class ConversaMap : EntityTypeConfiguration<Conversa>
    {
        public ConversaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Tipo must be a non-null, fixed-length single character; Identificador and
            // CodigoEmpresa are given only a column name.
            Property(t => t.Tipo).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            ToTable("CHATWEB_CONVERSA", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.Tipo).HasColumnName("TIPO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
