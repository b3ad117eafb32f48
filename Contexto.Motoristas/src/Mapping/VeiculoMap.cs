using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class VeiculoMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculoMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Only two columns of VEICULOS are mapped. An insert through this entity writes just
            // IDENTIFICADOR, and the database supplies CODIGO.
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
        }
    }
}
