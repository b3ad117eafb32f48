using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class AplicativoDalnoliaMap : EntityTypeConfiguration<AplicativoDalnolia>
    {
        public AplicativoDalnoliaMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Required with length 1 but, unlike the flag columns in the other maps, not
            // fixed-length.
            this.Property(t => t.Apagado).IsRequired().HasMaxLength(1);
            this.Property(t => t.Autenticador).IsRequired().HasMaxLength(1);

            this.ToTable("APLICATIVO_DALNOLIA", "Firebird");
            // Repeated Property calls configure the same property, so the identity option and the
            // column name both apply.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Nome).HasColumnName("NOME");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.PermitirTodosUsuarios).HasColumnName("PERMITIR_TODOS_USUARIOS");
            this.Property(t => t.Icone).HasColumnName("ICONE");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Url).HasColumnName("URL");
            this.Property(t => t.Autenticador).HasColumnName("AUTENTICADOR");
            this.Property(t => t.TipoAcesso).HasColumnName("TIPO_ACESSO");
            this.Property(t => t.CodigoAutenticadorImportacao).HasColumnName("CODIGO_AUTENTICADOR_IMPORTACAO");
            this.Property(t => t.Porta).HasColumnName("PORTA");
            this.Property(t => t.CodigoAutenticadorExterno).HasColumnName("CODIGO_AUTENTICADOR_EXTERNO");
            this.Property(t => t.FlagAppSistema).HasColumnName("FLAG_APP_SISTEMA");
            this.Property(t => t.FlagAppSilverlight).HasColumnName("FLAG_APP_SILVERLIGHT");

            // Self-reference: an application may name another as its authenticator through
            // CodigoAutenticadorImportacao. The relationship is optional, so that code is
            // nullable, and null means no authenticator.
            this.HasMany(t => t.AplicativosImportados)
                .WithOptional(t => t.AplicativoAutenticador)
                .HasForeignKey(t => t.CodigoAutenticadorImportacao);
        }
    }
}
