using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculoDispositivoMap : EntityTypeConfiguration<VeiculoDispositivo>
    {
        public VeiculoDispositivoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Removido is a required, fixed-length, single-character column; a null or longer
            // value fails EF validation.
            Property(t => t.Removido).IsRequired().IsFixedLength().HasMaxLength(1);
            // Descricao is limited to 64 characters.
            Property(t => t.Descricao).HasMaxLength(64);

            ToTable("VEICULOS_DISPOSITIVOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.DataHoraRemocao).HasColumnName("DATAHORA_REMOCAO");
            Property(t => t.Removido).HasColumnName("REMOVIDO");
            Property(t => t.CodigoAvl).HasColumnName("CODIGOAVLS");
            Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");

            // The key is Codigo alone, so several rows may link the same vehicle and device. Both
            // ends must exist for a row to be saved.
            HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoVeiculo);
            HasRequired(t => t.Dispositivo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
