using System.Data.Entity.ModelConfiguration;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculosUsuarioMap: EntityTypeConfiguration<Entidades.VeiculosUsuario>
    {
        public VeiculosUsuarioMap()
        {
            // CodigoUsuario and CodigoVeiculo form the key, so each user-vehicle row
            // materializes as its own tracked entity.
            this.HasKey(t => new { t.CodigoUsuario, t.CodigoVeiculo });

            this.ToTable("VIEW_VEICULOS_USUARIO", "Firebird");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // CodigoVeiculo reads the view's CODIGO column, not a CODIGOVEICULO column.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");            
        }
    }
}
