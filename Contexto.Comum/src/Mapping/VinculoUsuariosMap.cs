/*
 * Entity Framework fluent mapping of VinculoUsuarios onto VINCULO_USUARIOS in the Firebird schema.
 * Each row pairs one authenticator user with one Gis user and carries an active flag and a token.
 * Both sides of the pairing are required.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    /// <summary>
    /// Mapeamento da tabela VINCULO_USUARIOS
    /// </summary>
    public class VinculoUsuariosMap : EntityTypeConfiguration<VinculoUsuarios>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public VinculoUsuariosMap()
        {
            // Chave primária
            HasKey(t => t.Codigo);

            // Nome da tabela
            ToTable("VINCULO_USUARIOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoUsuarioAutenticador and CodigoUsuarioGis are the foreign keys of the two
            // relationships below.
            Property(t => t.CodigoUsuarioAutenticador).HasColumnName("CODIGO_USUARIO_AUTENTICADOR");
            Property(t => t.CodigoUsuarioGis).HasColumnName("CODIGO_USUARIO_GIS");
            Property(t => t.Ativo).HasColumnName("ATIVO");
            Property(t => t.Token).HasColumnName("TOKEN");

            // Relacionamentos
            HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.VinculoUsuarios)
                .HasForeignKey(t => t.CodigoUsuarioAutenticador);

            // This is the second required link, so a row needs both users to exist. It also
            // appears in the VinculoUsuarios collection of its UsuarioGis.
            HasRequired(t => t.UsuarioGis)
                .WithMany(t => t.VinculoUsuarios)
                .HasForeignKey(t => t.CodigoUsuarioGis);
        }
    }
}
