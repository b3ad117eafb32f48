using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Mapeamento da tabela USUARIOS_AUTENTICADOR
    /// </summary>
    public class UsuarioAutenticadorMap : EntityTypeConfiguration<UsuarioAutenticador>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public UsuarioAutenticadorMap()
        {
            // Chave primária
            HasKey(t => t.Codigo);

            // Chave identity
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Nome da tabela
            ToTable("USUARIOS_AUTENTICADOR", "Firebird");
            // These column names must match USUARIOS_AUTENTICADOR exactly. No lengths are set
            // here, so EF does not check string sizes before saving.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Nome).HasColumnName("NOME");
            Property(t => t.Login).HasColumnName("LOGIN");
            Property(t => t.Senha).HasColumnName("SENHA");
            Property(t => t.Apagado).HasColumnName("APAGADO");

            // The fields from EMAIL onward map extra columns of the same table. Each one must
            // exist in the database or every query on this entity fails.
            Property(t => t.Bloqueado).HasColumnName("BLOQUEADO");
            Property(t => t.Supervisor).HasColumnName("SUPERVISOR");
            Property(t => t.Guid).HasColumnName("GUID");
            // The property DataAlteracaoSenha is stored in DT_ATUALIZACAO_SENHA, so the names on
            // the two sides differ on purpose.
        }
    }
}
