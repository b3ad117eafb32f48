/*
 * Maps AplicativoDalnolia to the APLICATIVO_DALNOLIA table in the Firebird schema. The constructor
 * sets an identity key, two required one-character columns and the column names. It then
 * configures an optional one-to-many link whose foreign key is CodigoAutenticadorImportacao.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class AplicativoDalnoliaMap : EntityTypeConfiguration<AplicativoDalnolia>
    {
        public AplicativoDalnoliaMap()
        {
            //Primary Key
            this.HasKey(t => t.Codigo);

            //Propriedades
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Unlike the flags in the other maps, Apagado and Autenticador are not marked
            // fixed-length: they are required and limited to one character, but variable-length.
            this.Property(t => t.Apagado).IsRequired().HasMaxLength(1);
            this.Property(t => t.Autenticador).IsRequired().HasMaxLength(1);

            //Tabela & Coluna
            this.ToTable("APLICATIVO_DALNOLIA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Nome).HasColumnName("NOME");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.PermitirTodosUsuarios).HasColumnName("PERMITIR_TODOS_USUARIOS");
            this.Property(t => t.Icone).HasColumnName("ICONE");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Url).HasColumnName("URL");
            this.Property(t => t.Autenticador).HasColumnName("AUTENTICADOR");
            this.Property(t => t.TipoAcesso).HasColumnName("TIPO_ACESSO");
            // CodigoAutenticadorImportacao is the foreign key used by the AplicativosImportados
            // relationship at the end of the constructor.
            this.Property(t => t.CodigoAutenticadorImportacao).HasColumnName("CODIGO_AUTENTICADOR_IMPORTACAO");
            this.Property(t => t.Porta).HasColumnName("PORTA");
            this.Property(t => t.CodigoAutenticadorExterno).HasColumnName("CODIGO_AUTENTICADOR_EXTERNO");
            this.Property(t => t.FlagAppSistema).HasColumnName("FLAG_APP_SISTEMA");
            this.Property(t => t.FlagAppSilverlight).HasColumnName("FLAG_APP_SILVERLIGHT");

            // Each entry in AplicativosImportados refers back through AplicativoAutenticador; the
            // link is optional, so an entry's CodigoAutenticadorImportacao may be null.
            this.HasMany(t => t.AplicativosImportados)
                .WithOptional(t => t.AplicativoAutenticador)
                .HasForeignKey(t => t.CodigoAutenticadorImportacao);
        }
    }
}
