/*
 * Maps the link between an autenticador user and a Gis user onto VINCULO_USUARIOS in the Firebird
 * schema. Alongside the two user codes, it maps an active flag and a token column.
 */
namespace Contexto.CadastroFormas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.CadastroFormas.Entidades;

    public class VinculoUsuariosMap : EntityTypeConfiguration<VinculoUsuarios>
    {
        public VinculoUsuariosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("VINCULO_USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuarioAutenticador).HasColumnName("CODIGO_USUARIO_AUTENTICADOR");
            this.Property(t => t.CodigoUsuarioGis).HasColumnName("CODIGO_USUARIO_GIS");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.Token).HasColumnName("TOKEN");
            // Relationships
            this.HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.VinculoUsuarios)
                .HasForeignKey(d => d.CodigoUsuarioAutenticador);

            // Both relationships are required, so each row must reference an existing autenticador
            // user and an existing Gis user. Each of those entities lists the row in its own
            // VinculoUsuarios collection.
            this.HasRequired(t => t.UsuarioGis)
                .WithMany(t => t.VinculoUsuarios)
                .HasForeignKey(d => d.CodigoUsuarioGis);
        }
    }
}
