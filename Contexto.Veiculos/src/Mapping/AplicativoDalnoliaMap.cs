/*
 * Maps AplicativoDalnolia onto APLICATIVO_DALNOLIA in the Firebird schema. It sets the generated
 * key, two required one-character columns and property-to-column names. It also configures an
 * optional one-to-many link in which AplicativosImportados refer back to an
 * AplicativoAutenticador.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class AplicativoDalnoliaMap : EntityTypeConfiguration<AplicativoDalnolia>
    {
        public AplicativoDalnoliaMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado and Autenticador must not be null and hold at most one character. Unlike the
            // flags in AlarmeEventoMap, they are not fixed-length, so the column is
            // variable-width.
            Property(t => t.Apagado).IsRequired().HasMaxLength(1);
            Property(t => t.Autenticador).IsRequired().HasMaxLength(1);
            
            ToTable("APLICATIVO_DALNOLIA", "Firebird");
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
            Property(t => t.FlagAppSilverlight).HasColumnName("FLAG_APP_SILVERLIGHT");

            // WithOptional makes CodigoAutenticadorImportacao a nullable foreign key. An imported
            // entry with a null value has no AplicativoAutenticador, and one with a value must
            // match an existing Codigo.
            HasMany(t => t.AplicativosImportados)
            .WithOptional(t => t.AplicativoAutenticador)
            .HasForeignKey(t => t.CodigoAutenticadorImportacao);
        }
    }
}
