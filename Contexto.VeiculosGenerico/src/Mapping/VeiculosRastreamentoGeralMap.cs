/*
 * Maps VeiculoRastreamentoGeral onto VIEW_FILTROS_RASTREAMENTO_GERAL in the Firebird schema and
 * names each of its columns.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculosRastreamentoGeralMap: EntityTypeConfiguration<VeiculoRastreamentoGeral>
    {
        public VeiculosRastreamentoGeralMap() 
        {
            // CodigoVeiculo, not Codigo, is the key, so Entity Framework tracks one entity per
            // vehicle; rows sharing a vehicle code would collapse into the first materialized
            // instance.
            this.HasKey(t => t.CodigoVeiculo);
            // DatabaseGeneratedOption.None stops Entity Framework from treating this int key as an
            // identity column, which it would otherwise assume by convention.
            this.Property(t => t.CodigoVeiculo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.ToTable("VIEW_FILTROS_RASTREAMENTO_GERAL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");          
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.DescricaoOperacao).HasColumnName("DESCRICAO_OPERACAO");
            this.Property(t => t.NumeroSerie).HasColumnName("NUMERO_SERIE");
            this.Property(t => t.DataHoraUltimoPacote).HasColumnName("DATAHORA_ULTIMOPACOTE");
            this.Property(t => t.Conectado).HasColumnName("CONECTADO");
            this.Property(t => t.StatusIgnicao).HasColumnName("STATUS_IGNICAO");         
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            // AlarmesPendentes reads the QTD_ALARMES_PENDENTES column, whose name differs from the
            // property name.
            this.Property(t => t.AlarmesPendentes).HasColumnName("QTD_ALARMES_PENDENTES");
        }
    }
}
