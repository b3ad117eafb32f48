using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    /// <summary>
    /// Mapeamento da view VIEW_VEICULOS_USUARIO
    /// </summary>
    public class VeiculosUsuarioMap : EntityTypeConfiguration<VeiculosUsuario>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public VeiculosUsuarioMap()
        {
            // Chave primária
            HasKey(t => new { t.CodigoUsuario, t.CodigoVeiculo });

            // Nome da view
            ToTable("VIEW_VEICULOS_USUARIO", "Firebird");
            // CodigoUsuario and CodigoVeiculo together form the key of this view. EF's identity tracking
            // then treats each user/vehicle row as its own entity, so a query returns every vehicle of a user.
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // CodigoVeiculo reads the view column named CODIGO. The Veiculo relationship below
            // joins on that column.
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");

            // Relacionamento
            HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculosUsuario)
                .HasForeignKey(t => t.CodigoVeiculo);
        }
    }
}
