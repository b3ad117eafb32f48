/*
 * Maps the ConfiguracaoApp entity onto the CONFIG_APP table. The ConfiguracaoAppVinculacao map
 * points its rows at this entity, and they are listed in its ConfiguracaoAppVinculacao collection.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
namespace Contexto.VeiculosGenerico.Mapping
{
    public class ConfiguracaoAppMap : EntityTypeConfiguration<ConfiguracaoApp>
    {
          #region Metodos

        public ConfiguracaoAppMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("CONFIG_APP", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // This is the same Codigo property as in the line above, and the database assigns its
            // value on insert.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.NomeAplicativo).HasColumnName("NOME_APLICATIVO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");

            // The application name is a fixed-width column of 64 characters.
            Property(t => t.NomeAplicativo).IsFixedLength().HasMaxLength(64);
        }
        #endregion
    }
}
