/*
 * Maps VeiculosUsuario onto VIEW_VEICULOS_USUARIO, where each row pairs a user with a vehicle, its
 * operation and its identifier.
 */
namespace Contexto.EditorLinhas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.EditorLinhas.Entidades;

    public class VeiculosUsuarioMap : EntityTypeConfiguration<VeiculosUsuario>
    {
        public VeiculosUsuarioMap()
        {
            // The key is composite because one vehicle can appear for several users, so only the
            // user-vehicle pair identifies a row.
            this.HasKey(t => new { t.CodigoUsuario, t.CodigoVeiculo });

            this.ToTable("VIEW_VEICULOS_USUARIO", "Firebird");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // CodigoVeiculo reads the column named just CODIGO, which is also the foreign key to
            // Veiculo below.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");

            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculosUsuario)
                .HasForeignKey(t => t.CodigoVeiculo);
        }
    }
}
