/*
 * Maps the AlarmesEventoBus entity onto the ALARMES_EVENTOS_BUS table in the "Firebird" schema
 * using Entity Framework's fluent configuration. The constructor holds all the rules, and EF reads
 * them when it builds its model. The first block fixes the key and the column facets, and the
 * second block gives each property its column name. The key is not generated by the database, so
 * callers must set Codigo before inserting. Most columns are one-character, required flags.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class AlarmesEventosBusMap : EntityTypeConfiguration<AlarmesEventoBus>
    {
        /// <summary>
        /// Each Property(t =&gt; t.X) call returns the same configuration object for X. The facets
        /// set in the first block and the column names set further down therefore add up, and
        /// splitting them into two blocks does not reset anything.
        /// </summary>
        public AlarmesEventosBusMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // This shape repeats for every flag below. IsRequired makes the column non-nullable in
            // the model. IsFixedLength with HasMaxLength(1) gives a fixed-length column of exactly
            // one character, so a longer string fails EF's length validation on save.
            this.Property(t => t.QuebraItinerarioBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.QuebraSequenciaBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.ChegadaAdiantadaBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.ChegadaAtrasadaBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.SaidaAdiantadaBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.SaidaAtrasadaBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.PermanenciaMenorBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.PermanenciaMaiorBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.ComboioBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // The flags from PrevisaoChegadaAtrasada onward drop the "Bus" suffix, but they follow
            // the same one-character, required rule as the flags above.
            this.Property(t => t.PrevisaoChegadaAtrasada)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.SupressaoViagem)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.RotoExcessoVelComChuva)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.RotoExcessoVelSemChuva)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.RotoParadaIndevida)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.RotoRestricaoHorario)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.QuebraPlanejamento)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.AtrasoOperacao)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // This is the last flag configured. Every flag listed above needs both this facet
            // block and a HasColumnName line further down.
            this.Property(t => t.ComboioFinalizacaoBus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            
            // Table & Column Mappings
            this.ToTable("ALARMES_EVENTOS_BUS", "Firebird");
            // Codigo is configured with DatabaseGeneratedOption.None, so EF sends whatever value
            // the entity holds. Two new rows left at the default value would collide on the key.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoAlarmesEventos only gets a column name here. This class configures no
            // relationship or requiredness for it, so EF infers those from the property's type and
            // its conventions.
            this.Property(t => t.CodigoAlarmesEventos).HasColumnName("CODIGOALARMESEVENTOS");
            this.Property(t => t.QuebraItinerarioBus).HasColumnName("QUEBRA_ITINERARIO_BUS");
            this.Property(t => t.QuebraSequenciaBus).HasColumnName("QUEBRA_SEQUENCIA_BUS");
            this.Property(t => t.ChegadaAdiantadaBus).HasColumnName("CHEGADA_ADIANTADA_BUS");
            this.Property(t => t.ChegadaAtrasadaBus).HasColumnName("CHEGADA_ATRASADA_BUS");
            this.Property(t => t.SaidaAdiantadaBus).HasColumnName("SAIDA_ADIANTADA_BUS");
            this.Property(t => t.SaidaAtrasadaBus).HasColumnName("SAIDA_ATRASADA_BUS");
            this.Property(t => t.PermanenciaMenorBus).HasColumnName("PERMANENCIA_MENOR_BUS");
            this.Property(t => t.PermanenciaMaiorBus).HasColumnName("PERMANENCIA_MAIOR_BUS");
            this.Property(t => t.ComboioBus).HasColumnName("COMBOIO_BUS");
            // DataHoraAlteracao is mapped by name only. Its nullability and column type come from
            // the property's CLR type, not from this file.
            this.Property(t => t.DataHoraAlteracao).HasColumnName("DATAHORA_ALTERACAO");
            this.Property(t => t.PrevisaoChegadaAtrasada).HasColumnName("PREVISAO_CHEGADA_ATRASADA");
            this.Property(t => t.SupressaoViagem).HasColumnName("SUPRESSAO_VIAGEM");
            this.Property(t => t.RotoExcessoVelComChuva).HasColumnName("ROTO_EXCESSO_VEL_COM_CHUVA");
            this.Property(t => t.RotoExcessoVelSemChuva).HasColumnName("ROTO_EXCESSO_VEL_SEM_CHUVA");
            this.Property(t => t.RotoParadaIndevida).HasColumnName("ROTO_PARADA_INDEVIDA");
            this.Property(t => t.RotoRestricaoHorario).HasColumnName("ROTO_RESTRICAO_HORARIO");
            this.Property(t => t.QuebraPlanejamento).HasColumnName("QUEBRA_PLANEJAMENTO");
            this.Property(t => t.AtrasoOperacao).HasColumnName("ATRASO_OPERACAO");
            // The column name strings must match the table exactly, because EF uses them verbatim
            // in the SQL it generates.
            this.Property(t => t.ComboioFinalizacaoBus).HasColumnName("COMBOIO_FINALIZACAO_BUS");

        }
    }
}
