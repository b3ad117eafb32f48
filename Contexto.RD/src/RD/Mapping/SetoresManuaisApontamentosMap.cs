using Contexto.RD.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps each reading entered for a manual sector; every reading must belong to one SetorManual,
    /// and removing that link would make CodigoSetorManual optional.
    /// </summary>
    public class SetoresManuaisApontamentosMap : EntityTypeConfiguration<SetorManualApontamento>
    {
        public SetoresManuaisApontamentosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("SETORES_MANUAIS_APONTAMENTOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSetorManual).HasColumnName("CODIGO_SETOR_MANUAL");
            Property(t => t.CodigoMacroArvore).HasColumnName("CODIGO_MACRO_ARVORE");
            Property(t => t.TipoValor).HasColumnName("TIPO_VALOR");
            Property(t => t.Valor).HasColumnName("VALOR");
            Property(t => t.CodigoValorValido).HasColumnName("CODIGO_VALOR_VALIDO");
            Property(t => t.DataHoraApontamento).HasColumnName("DATAHORA_APONTAMENTO");
            // Property and column names differ here: Hodometro1 reads HODOMETRO and Hodometro2
            // reads HODOMETRO_SOBRA, so swapping them swaps stored odometer values.
            Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoMacroFuncao).HasColumnName("CODIGO_MACRO_FUNCAO");
            Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            Property(t => t.MacroDescricaoCampo).HasColumnName("MACRO_DESCRICAO_CAMPO");
            Property(t => t.MacroPosicaoCampo).HasColumnName("MACRO_POSICAO_CAMPO");
            Property(t => t.TipoFlagCampo).HasColumnName("TIPO_FLAG_CAMPO");
            Property(t => t.MacroStatusCampo).HasColumnName("MACRO_STATUS_CAMPO");
            Property(t => t.ValorValidoDescricao).HasColumnName("VALOR_VALIDO_DESCRICAO");
            Property(t => t.ValorValidoPosicaoCampo).HasColumnName("VALOR_VALIDO_POSICAO_CAMPO");
            Property(t => t.ValorValidoStatus).HasColumnName("VALOR_VALIDO_STATUS");
            Property(t => t.ValorValidoTipoFlag).HasColumnName("VALOR_VALIDO_TIPO_FLAG");
            Property(t => t.NomeMacroFuncao).HasColumnName("NOME_MACRO_FUNCAO");
            Property(t => t.PosicaoMacroFuncao).HasColumnName("POSICAO_MACRO_FUNCAO");
            Property(t => t.VeiculoHodometro).HasColumnName("VEICULO_HODOMETRO");
            // Column name is shorter than the property name; it must match the database column
            // exactly.
            Property(t => t.VeiculoHodometroPulsoAcumulado).HasColumnName("VEICULO_HODOMETRO_PULSO_ACUM");
            Property(t => t.VersaoRecuperacao).HasColumnName("VERSAO_RECUPERACAO");
            Property(t => t.CodigoMacroArvorePai).HasColumnName("CODIGO_MACRO_ARVORE_PAI");
            // Any property not listed here is still mapped by EF convention to a column of the
            // same name, unless ignored elsewhere.
            Property(t => t.Agrupamento).HasColumnName("AGRUPAMENTO");
            Property(t => t.ConsumoAbsoluto).HasColumnName("CONSUMO_ABSOLUTO");
            Property(t => t.KeyBalanca).HasColumnName("KEY_BALANCA");

            // Relationships
            HasRequired(t => t.SetorManual)
                .WithMany(t => t.Apontamentos)
                .HasForeignKey(d => d.CodigoSetorManual);
        }
    }
}
