/*
 * Maps the Veiculos entity to the VEICULOS table in the Firebird schema through Entity Framework
 * fluent configuration. It declares Codigo as a database-generated key. Each other property is
 * tied one by one to its column name. No relationships, lengths or required rules are set here, so
 * those follow EF conventions or the entity class. Because every property is matched by its column
 * string, a misspelled name is not caught by the compiler. It only fails when EF queries or saves
 * against the table.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{

    public class VeiculosMap : EntityTypeConfiguration<Veiculos>
    {
        public VeiculosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            // The table and column settings are collected by the configuration object, so placing
            // ToTable after the identity setting does not change the result.
            this.ToTable("VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Chassi).HasColumnName("CHASSI");
            // CodigoTipo, CodigoPlanoAtual, CodigoProprietario and CodigoEmpresa are mapped as
            // plain scalar columns. The model therefore has no navigation or foreign-key
            // constraint for them.
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            this.Property(t => t.CodigoPlanoAtual).HasColumnName("CODIGOPLANOATUAL");
            this.Property(t => t.CodigoProprietario).HasColumnName("CODIGOPROPRIETARIO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Marca).HasColumnName("MARCA");
            this.Property(t => t.Modelo).HasColumnName("MODELO");
            // Column names here mix names with and without underscores. Each string must match the
            // actual column exactly.
            this.Property(t => t.AnoFabricacao).HasColumnName("ANO_FABRICACAO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.Categoria).HasColumnName("CATEGORIA");
            this.Property(t => t.ConsumoMedio).HasColumnName("CONSUMOMEDIO");
            this.Property(t => t.VelocidadeMedia).HasColumnName("VELOCIDADEMEDIA");
            this.Property(t => t.CapacidadeTanque).HasColumnName("CAPACIDADETANQUE");
            this.Property(t => t.TipoCombustivel).HasColumnName("TIPO_COMBUSTIVEL");
            this.Property(t => t.LigarEstatistico).HasColumnName("LIGAR_ESTATISTICO");
            this.Property(t => t.FirmwareVersaoNova).HasColumnName("FIRMWARE_VERSAONOVA");
            this.Property(t => t.CGVisivel).HasColumnName("CG_VISIVEL");
            this.Property(t => t.Matricula).HasColumnName("MATRICULA");
            this.Property(t => t.CodigoGrupoCG).HasColumnName("CODIGO_GRUPO_CG");
            this.Property(t => t.UltimaAtualizacao).HasColumnName("ULTIMA_ATUALIZACAO");
            this.Property(t => t.Macro2).HasColumnName("MACRO2");
            this.Property(t => t.ChaveEstrangeira).HasColumnName("CHAVE_ESTRANGEIRA");
            this.Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
			this.Property(t => t.BusEnviaComandoPleds).HasColumnName("BUS_ENVIA_COMANDO_PLEDS");
            this.Property(t => t.UtilizaOperacaoTemporeal).HasColumnName("UTILIZA_OPERACAO_TEMPOREAL");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
			this.Property(t => t.Manutencao).HasColumnName("MANUTENCAO");
			this.Property(t => t.QtdAlarmesPendentes).HasColumnName("QTD_ALARMES_PENDENTES");
			// Apagado is an ordinary column, and nothing in this mapping leaves out rows where it
			// is set.
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
		}
    }
}
