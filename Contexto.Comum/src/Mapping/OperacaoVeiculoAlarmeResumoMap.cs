/*
 * Maps OperacaoVeiculoAlarmeResumo, an alarm summary row tied to a vehicle and an operation, to
 * table OP_VEICULOS_ALARMES_RESUMO under schema "Firebird". Codigo is the key generated by the
 * database, and the other properties map one-to-one to named columns.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class OperacaoVeiculoAlarmeResumoMap : EntityTypeConfiguration<OperacaoVeiculoAlarmeResumo>
    {
        public OperacaoVeiculoAlarmeResumoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("OP_VEICULOS_ALARMES_RESUMO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            // The property IdentificadorDispositivoEvento is stored in the much shorter column
            // IDENTIFICADOR_DE, so a search for the property name will not find the column.
            this.Property(t => t.IdentificadorDispositivoEvento).HasColumnName("IDENTIFICADOR_DE");
            this.Property(t => t.Critico).HasColumnName("CRITICO");
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
        }
    }
}
