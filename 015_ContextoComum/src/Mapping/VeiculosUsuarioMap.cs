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
            HasKey(t => t.CodigoUsuario);

            // Nome da view
            ToTable("VIEW_VEICULOS_USUARIO", "Firebird");
            // CodigoUsuario is the only key of this view. EF's identity tracking then treats rows
            // with the same user as one entity, so one query returns at most one vehicle per user.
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
