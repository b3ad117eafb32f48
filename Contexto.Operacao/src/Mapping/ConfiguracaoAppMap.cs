/*
 * Maps ConfiguracaoApp to the CONFIG_APP table in the "Firebird" schema. The database generates
 * Codigo as an identity value, and NomeAplicativo is a fixed-length text column of 64 characters.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class ConfiguracaoAppMap : EntityTypeConfiguration<ConfiguracaoApp>
    {
        public ConfiguracaoAppMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.ToTable("CONFIG_APP", "Firebird");

            //Campos
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // As an identity column, Codigo is left out of the INSERT and filled from the database
            // after saving.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The fixed-length and 64-character limit for NomeAplicativo is set further down under
            // Restrições. It is not marked required, so it may be null.
            this.Property(t => t.NomeAplicativo).HasColumnName("NOME_APLICATIVO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");

            //Restrições
            this.Property(t => t.NomeAplicativo).IsFixedLength().HasMaxLength(64);
        }
    }
}
