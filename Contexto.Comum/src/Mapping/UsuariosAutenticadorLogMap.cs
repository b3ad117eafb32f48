/*
 * Entity Framework fluent mapping that binds UsuarioAutenticadorLog to USUARIOS_AUTENTICADOR_LOG
 * in the Firebird schema. It sets an identity key, maps one column per property, and adds a
 * required link to the owning authenticator user. The class is internal, so only code in this
 * assembly can construct and register it.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    /// <summary>
    /// Mapeamento da tabela USUARIOS_AUTENTICADOR_LOG
    /// </summary>
    internal class UsuariosAutenticadorLogMap : EntityTypeConfiguration<UsuarioAutenticadorLog>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public UsuariosAutenticadorLogMap()
        {
            // Chave primária
            HasKey(t => t.Codigo);

            // Chave identity
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Nome da tabela
            ToTable("USUARIOS_AUTENTICADOR_LOG", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // The property name differs from its column, CODIGOUSUARIO. This is also the foreign
            // key of the required relationship below, so every log row must reference an existing
            // authenticator user.
            Property(t => t.CodigoUsuarioAutenticador).HasColumnName("CODIGOUSUARIO");
            Property(t => t.Datahora).HasColumnName("DATAHORA");
            Property(t => t.IP).HasColumnName("IP");
            Property(t => t.Host).HasColumnName("HOST");
            Property(t => t.Conteudo).HasColumnName("CONTEUDO");
            // The operation code is stored in CODIGOOPERACAO.
            Property(t => t.OperacaoUsuarioLog).HasColumnName("CODIGOOPERACAO");

            // Relacionamento
            HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.UsuarioAutenticadorLog)
                .HasForeignKey(t => t.CodigoUsuarioAutenticador);
        }
    }
}
