/*
 * Maps the ConfiguracaoApp entity to the CONFIG_APP table in the Firebird schema through Entity
 * Framework fluent configuration. It sets an identity key, the column names and a fixed-width
 * application name.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Terminais.Entidades;
using Contexto.Terminais.Entidades.TebelasConfiguracao;

namespace Contexto.Terminais.Mapping.TebelasConfiguracao
{
    public class ConfiguracaoAppMap : EntityTypeConfiguration<ConfiguracaoApp>
    {
        public ConfiguracaoAppMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            
            // Table & Column Mappings
            this.ToTable("CONFIG_APP", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The database generates Codigo, and EF reads it back after an insert.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.NomeAplicativo).HasColumnName("NOME_APLICATIVO");
            // CodigoEmpresa is mapped only as a plain column, with no relationship configured
            // here.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");

            // Especifica Char e o tamanho
            this.Property(t => t.NomeAplicativo).IsFixedLength().HasMaxLength(64);
        }
    }    
}
