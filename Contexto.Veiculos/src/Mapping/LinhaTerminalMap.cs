using Contexto.Veiculos.Entidades;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps LinhaTerminal to the LINHAS_TERMINAIS table in the Firebird schema; each row is one
    /// terminal of a trip table, with planned and actual times.
    /// </summary>
    public class LinhaTerminalMap : EntityTypeConfiguration<LinhaTerminal>
    {
        public LinhaTerminalMap()
        {

            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // The one-character, fixed-length, required columns are flags; Entity Framework
            // validates them before saving, so a null or a value longer than one character fails
            // on SaveChanges.
            Property(t => t.ExcluidoOperador)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.DescricaoTerminal)
                .HasMaxLength(250);

            Property(t => t.TerminalVigente)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.IdentificadorTerminal)
                .HasMaxLength(64);

            Property(t => t.IdentificadorProximoTerminal)
                .HasMaxLength(64);

            Property(t => t.IdentificadorItinerario)
                .HasMaxLength(64);

            Property(t => t.ChegadaAtrasada)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.ChegadaAdiantada)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaAtrasada)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaAdiantada)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.ChegadaAnulada)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaAnulada)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.ChegadaVeiculo)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaVeiculo)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.ChegadaReprocesso)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaReprocesso)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.ChegadaSuprimida)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaSuprimida)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.ChegadaQuebraPlanejamento)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaQuebraPlanejamento)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.ChegadaAtrasoOperacao)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.SaidaAtrasoOperacao)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            Property(t => t.TerminalAvulso)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Only marked Unicode, with no length cap, so the column width is whatever the
            // database defines.
            Property(t => t.IdentificadorLinha)
                .IsUnicode();

            // Table & Column Mappings
            ToTable("LINHAS_TERMINAIS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoLinhasTabelas).HasColumnName("CODIGO_LINHAS_TABELAS");
            // Planned and actual arrival and departure times sit in separate columns, so a late or
            // early flag can be compared against both.
            Property(t => t.ChegadaPrevista).HasColumnName("HORA_PREVISTA_CHEGADA");
            Property(t => t.SaidaPrevista).HasColumnName("HORA_PREVISTA_SAIDA");
            Property(t => t.ChegadaRealizada).HasColumnName("HORA_REALIZADA_CHEGADA");
            Property(t => t.SaidaRealizada).HasColumnName("HORA_REALIZADA_SAIDA");
            Property(t => t.ExcluidoOperador).HasColumnName("EXCLUIDO_OPERADOR");
            Property(t => t.DescricaoTerminal).HasColumnName("DESCRICAO_TERMINAL");
            Property(t => t.TerminalVigente).HasColumnName("TERMINAL_VIGENTE");
            Property(t => t.IdentificadorTerminal).HasColumnName("IDENTIFICADOR_TERMINAL");
            Property(t => t.IdentificadorProximoTerminal).HasColumnName("IDENTIFICADOR_PROXIMO_TERMINAL");
            Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGO_GRUPO_ENTIDADE");
            Property(t => t.IdentificadorItinerario).HasColumnName("IDENTIFICADOR_ITINERARIO");
            Property(t => t.ChegadaAtrasada).HasColumnName("CHEGADA_ATRASADA");
            Property(t => t.ChegadaAdiantada).HasColumnName("CHEGADA_ADIANTADA");
            Property(t => t.SaidaAtrasada).HasColumnName("SAIDA_ATRASADA");
            Property(t => t.SaidaAdiantada).HasColumnName("SAIDA_ADIANTADA");
            Property(t => t.ChegadaAnulada).HasColumnName("CHEGADA_ANULADA");
            Property(t => t.SaidaAnulada).HasColumnName("SAIDA_ANULADA");
            // The property name and the column name differ here (LINHA_TABELA_ORIGEM); a rename on
            // either side must keep this mapping in step.
            Property(t => t.CodigoLinhaTabelaOrigem).HasColumnName("LINHA_TABELA_ORIGEM");
            Property(t => t.ChegadaVeiculo).HasColumnName("CHEGADA_VEICULO");
            Property(t => t.SaidaVeiculo).HasColumnName("SAIDA_VEICULO");
            Property(t => t.ChegadaReprocesso).HasColumnName("CHEGADA_REPROCESSO");
            Property(t => t.SaidaReprocesso).HasColumnName("SAIDA_REPROCESSO");
            Property(t => t.ChegadaSuprimida).HasColumnName("CHEGADA_SUPRIMIDA");
            Property(t => t.SaidaSuprimida).HasColumnName("SAIDA_SUPRIMIDA");
            Property(t => t.ChegadaQuebraPlanejamento).HasColumnName("CHEGADA_QUEBRA_PLANEJAMENTO");
            Property(t => t.SaidaQuebraPlanejamento).HasColumnName("SAIDA_QUEBRA_PLANEJAMENTO");
            Property(t => t.ChegadaAtrasoOperacao).HasColumnName("CHEGADA_ATRASO_OPERACAO");
            Property(t => t.SaidaAtrasoOperacao).HasColumnName("SAIDA_ATRASO_OPERACAO");
            Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.TerminalAvulso).HasColumnName("TERMINAL_AVULSO");
            Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            Property(t => t.DescricaoLinha).HasColumnName("DESCRICAO_LINHA");
            Property(t => t.VelocidadeMedia).HasColumnName("VELOCIDADE_MEDIA");
            // DistanciaEnlace in the database is exposed as Distancia.
            Property(t => t.Distancia).HasColumnName("DISTANCIA_ENLACE");
            // Two odometer columns: HODOMETRO and HODOMETRO_SOBRA are kept as separate readings
            // and must not be merged.
            Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            Property(t => t.Horimetro).HasColumnName("HORIMETRO");

            // Relationships

            HasRequired(t => t.LinhasTabelas)
            .WithMany(t => t.Terminais)
            .HasForeignKey(d => d.CodigoLinhasTabelas);

            // Optional, so CodigoLinhaTabelaOrigem must be nullable; a second link to the
            // trip-table entity, kept apart from LinhasTabelas through its own inverse collection.
            HasOptional(t => t.LinhaTabelaOrigem)
                .WithMany(t => t.LinhasTerminaisOrigem)
                .HasForeignKey(d => d.CodigoLinhaTabelaOrigem);

            // Line and operation links are optional; a terminal can exist without either, so their
            // foreign keys may be null.
            HasOptional(t => t.Linha)
                .WithMany(t => t.LinhasTerminais)
                .HasForeignKey(d => d.CodigoLinha);

            HasOptional(t => t.Operacao)
                .WithMany(t => t.LinhasTerminais)
                .HasForeignKey(d => d.CodigoOperacao);

            this.HasMany(t => t.VeiculosAlarmes)
                .WithOptional()
                .HasForeignKey(d => d.CodigoRegistroTerminalOcorrenc);
        }
    }
}
