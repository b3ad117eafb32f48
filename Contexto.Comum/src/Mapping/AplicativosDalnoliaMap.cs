/*
 * Configures how Entity Framework maps AplicativoDalnolia to APLICATIVO_DALNOLIA in the Firebird
 * schema. It sets the key, the column names, two required one-character fields and a
 * self-referencing one-to-many link. That link pairs AplicativosImportados with
 * AplicativoAutenticador through CodigoAutenticadorImportacao. Because the link is optional, that
 * key may be null when an application has no authenticator.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    /// <summary>
    /// Maps registered sign-in applications to APLICATIVO_DALNOLIA, including the optional
    /// self-reference from an application to the one that authenticates its imports.
    /// </summary>
    public class AplicativosDalnoliaMap : EntityTypeConfiguration<AplicativoDalnolia>
    {
        public AplicativosDalnoliaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Identity means the database assigns Codigo on insert and Entity Framework reads it
            // back after saving, so a value set in code before an insert is not sent.
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // IsRequired with HasMaxLength(1) lets Entity Framework validation reject a null or
            // longer value before it reaches the database, and Autenticador below follows the same
            // rule.
            Property(t => t.Apagado)
                .IsRequired()
                .HasMaxLength(1);

            Property(t => t.Autenticador)
                .IsRequired()
                .HasMaxLength(1);
            // Table & Column Mappings
            ToTable("APLICATIVO_DALNOLIA", "Firebird");

            // Fluent calls on one property add up, so this column name joins the identity setting
            // made above instead of replacing it.
            Property(t => t.Codigo).HasColumnName("CODIGO");

            Property(t => t.Nome).HasColumnName("NOME");

            Property(t => t.Apagado).HasColumnName("APAGADO");

            Property(t => t.PermitirTodosUsuarios).HasColumnName("PERMITIR_TODOS_USUARIOS");

            Property(t => t.Icone).HasColumnName("ICONE");

            Property(t => t.Cor).HasColumnName("COR");

            Property(t => t.Url).HasColumnName("URL");

            Property(t => t.Autenticador).HasColumnName("AUTENTICADOR");

            Property(t => t.TipoAcesso).HasColumnName("TIPO_ACESSO");

            Property(t => t.CodigoAutenticadorImportacao).HasColumnName("CODIGO_AUTENTICADOR_IMPORTACAO");

            Property(t => t.Porta).HasColumnName("PORTA");

            Property(t => t.CodigoAutenticadorExterno).HasColumnName("CODIGO_AUTENTICADOR_EXTERNO");

            Property(t => t.FlagAppSistema).HasColumnName("FLAG_APP_SISTEMA");

            // Relationships
            HasMany(t => t.AplicativosImportados)
                .WithOptional(t => t.AplicativoAutenticador)
                .HasForeignKey(c => c.CodigoAutenticadorImportacao);
            
            /* Aplicativo Importador(AplicativoAutenticador)
             * Aplicativos Importados(AplicativosImportados)
             * t é o Importador
             */

            Property(t => t.FlagAppSilverlight).HasColumnName("FLAG_APP_SILVERLIGHT");
        }

    }
}
