/*
 * Entity Framework fluent mapping of VinculoUsuarioAplicativo onto VINCULO_USUARIO_APLICATIVOS in
 * the Firebird schema, with an identity key and columns for a user GUID, an application code and a
 * user code.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    /// <summary>
    /// Mapeamento da tabela VINCULO_USUARIO_APLICATIVOS
    /// </summary>
    public class VinculoUsuarioAplicativoMap : EntityTypeConfiguration<VinculoUsuarioAplicativo>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public VinculoUsuarioAplicativoMap()
        {
            // Chave primária
            HasKey(t => t.Codigo);

            // Chave identity
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Nome da tabela
            ToTable("VINCULO_USUARIO_APLICATIVOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // Guid is stored in GUID_USUARIO. This map declares no relationship, so
            // CodigoAplicativo and CodigoUsuario are mapped only as plain columns.
            Property(t => t.Guid).HasColumnName("GUID_USUARIO");
            Property(t => t.CodigoAplicativo).HasColumnName("CODIGO_APLICATIVO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
        }
    }
}
