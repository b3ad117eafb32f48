#region .

using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

#endregion

namespace Contexto.Operacao.Mapping
{
    /// <summary>
    /// Maps the per-user vehicle list view. The key is the user code together with the vehicle code,
    /// so Entity Framework keeps one entity for each vehicle the view returns for a user.
    /// </summary>
    public class VeiculosUsuarioMap : EntityTypeConfiguration<VeiculosUsuario>
    {
        #region .

        public VeiculosUsuarioMap()
        {
            HasKey(t => new { t.CodigoUsuario, t.CodigoVeiculo });

            ToTable("VIEW_VEICULOS_USUARIO", "Firebird");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // The view's CODIGO column holds the vehicle code and is used as the foreign key to
            // Veiculo.
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");

            HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculosUsuario)
                .HasForeignKey(t => t.CodigoVeiculo);
        }

        #endregion
    }
}
