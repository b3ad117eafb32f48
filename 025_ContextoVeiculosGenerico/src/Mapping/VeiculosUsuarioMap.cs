using System.Data.Entity.ModelConfiguration;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculosUsuarioMap: EntityTypeConfiguration<Entidades.VeiculosUsuario>
    {
        public VeiculosUsuarioMap()
        {
            // CodigoUsuario is the key, so one user linked to several vehicles yields rows that
            // share a key and collapse into a single tracked entity per user.
            this.HasKey(t => t.CodigoUsuario);

            this.ToTable("VIEW_VEICULOS_USUARIO", "Firebird");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // CodigoVeiculo reads the view's CODIGO column, not a CODIGOVEICULO column.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");            
        }
    }
}
