/*
 * Maps ConfiguracaoApp to CONFIG_APP with a database-generated key and a fixed-length name, and
 * makes it the required parent of its ConfiguracaoAppTabela rows.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    public class ConfiguracaoAppMap : EntityTypeConfiguration<ConfiguracaoApp>
    {
        public ConfiguracaoAppMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            ToTable("CONFIG_APP", "Firebird");
            // Table & Column Mappings
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.NomeAplicativo).HasColumnName("NOME_APLICATIVO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.NomeAplicativo)
                .IsFixedLength()
                .HasMaxLength(64);

            // ConfiguracaoAppTabelaMap declares this same relationship from the child side with
            // the same foreign key, CodigoConfiguracaoApp, so a change to one must be mirrored in
            // the other.
            HasMany(t => t.ConfiguracaoAppTabela)
                .WithRequired(x => x.ConfiguracaoApp)
                .HasForeignKey(x => x.CodigoConfiguracaoApp);
        }
    }
}
