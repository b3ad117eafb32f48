namespace Contexto.Veiculos.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.Veiculos.Entidades;

    /// <summary>
    /// Read-only mapping over a database view of the vehicles each user can see.
    /// </summary>
    public class VeiculosUsuarioMap : EntityTypeConfiguration<VeiculosUsuario>
    {
        public VeiculosUsuarioMap()
        {
            // Primary Key
            this.HasKey(t => new { t.CodigoUsuario, t.CodigoVeiculo });

            // Table & Column Mappings
            this.ToTable("VIEW_VEICULOS_USUARIO", "Firebird");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // The vehicle code comes from the view's plain CODIGO column.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");

            // Relationships
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculosUsuario)
                .HasForeignKey(t => t.CodigoVeiculo);
        }
    }
}
