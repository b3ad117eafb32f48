/*
 * Maps the LinhaTerminal entity onto the LINHAS_TERMINAIS table for Entity Framework 6 using the
 * fluent API, and takes effect only once this configuration is added to a model builder. The
 * constructor sets the key and identity generation first, then string lengths and required flags,
 * then explicit column names, and last the four foreign-key relationships. Properties with no
 * facet settings take their column type and nullability from their CLR types.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class LinhasTerminaisMap : EntityTypeConfiguration<LinhaTerminal>
    {
        public LinhasTerminaisMap()
        {
            // The single-column key on Codigo is what EF uses to track, attach and update rows, so
            // every LinhaTerminal must have a distinct Codigo.
            this.HasKey(t => t.Codigo);
            // Identity means EF leaves Codigo out of the INSERT and reads back the
            // database-generated value after SaveChanges, so any value set on a new entity is
            // ignored.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Required plus fixed length 1 gives a non-null one-character column; EF validation
            // rejects null or a two-character string such as "AB" before anything is sent to the
            // database.
            this.Property(t => t.ExcluidoOperador).IsRequired().IsFixedLength().HasMaxLength(1);
            // Not marked required, so the column stays nullable; values over 250 characters fail
            // EF validation.
            this.Property(t => t.DescricaoTerminal).HasMaxLength(250);
            // Same one-character, non-null rule as ExcluidoOperador; the same facet chain repeats
            // for every flag from ChegadaAtrasada through TerminalAvulso.
            this.Property(t => t.TerminalVigente).IsRequired().IsFixedLength().HasMaxLength(1);
            // The three identifier strings are capped at 64 characters and left nullable.
            this.Property(t => t.IdentificadorTerminal).HasMaxLength(64);
            this.Property(t => t.IdentificadorProximoTerminal).HasMaxLength(64);
            this.Property(t => t.IdentificadorItinerario).HasMaxLength(64);
            this.Property(t => t.ChegadaAtrasada).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.ChegadaAdiantada).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaAtrasada).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaAdiantada).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.ChegadaAnulada).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaAnulada).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.ChegadaVeiculo).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaVeiculo).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.ChegadaReprocesso).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaReprocesso).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.ChegadaSuprimida).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaSuprimida).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.ChegadaQuebraPlanejamento).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaQuebraPlanejamento).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.ChegadaAtrasoOperacao).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.SaidaAtrasoOperacao).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.TerminalAvulso).IsRequired().IsFixedLength().HasMaxLength(1);
            // Only the Unicode setting is configured here; no maximum length is set for
            // IdentificadorLinha.
            this.Property(t => t.IdentificadorLinha).IsUnicode();

            // The table is placed in a schema literally named "Firebird", so generated SQL
            // qualifies LINHAS_TERMINAIS with that schema name.
            this.ToTable("LINHAS_TERMINAIS", "Firebird");
            // Every column name is set explicitly because the property names do not match the
            // upper-case column names; a property left out of this list would fall back to its own
            // property name as the column name.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhasTabelas).HasColumnName("CODIGO_LINHAS_TABELAS");
            this.Property(t => t.ChegadaPrevista).HasColumnName("HORA_PREVISTA_CHEGADA");
            this.Property(t => t.SaidaPrevista).HasColumnName("HORA_PREVISTA_SAIDA");
            this.Property(t => t.ChegadaRealizada).HasColumnName("HORA_REALIZADA_CHEGADA");
            this.Property(t => t.SaidaRealizada).HasColumnName("HORA_REALIZADA_SAIDA");
            this.Property(t => t.ExcluidoOperador).HasColumnName("EXCLUIDO_OPERADOR");
            this.Property(t => t.DescricaoTerminal).HasColumnName("DESCRICAO_TERMINAL");
            this.Property(t => t.TerminalVigente).HasColumnName("TERMINAL_VIGENTE");
            this.Property(t => t.IdentificadorTerminal).HasColumnName("IDENTIFICADOR_TERMINAL");
            this.Property(t => t.IdentificadorProximoTerminal).HasColumnName("IDENTIFICADOR_PROXIMO_TERMINAL");
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGO_GRUPO_ENTIDADE");
            this.Property(t => t.IdentificadorItinerario).HasColumnName("IDENTIFICADOR_ITINERARIO");
            this.Property(t => t.ChegadaAtrasada).HasColumnName("CHEGADA_ATRASADA");
            this.Property(t => t.ChegadaAdiantada).HasColumnName("CHEGADA_ADIANTADA");
            this.Property(t => t.SaidaAtrasada).HasColumnName("SAIDA_ATRASADA");
            this.Property(t => t.SaidaAdiantada).HasColumnName("SAIDA_ADIANTADA");
            this.Property(t => t.ChegadaAnulada).HasColumnName("CHEGADA_ANULADA");
            this.Property(t => t.SaidaAnulada).HasColumnName("SAIDA_ANULADA");
            // The column name drops the CODIGO_ prefix the property has, so renaming either side
            // must keep this pairing.
            this.Property(t => t.CodigoLinhaTabelaOrigem).HasColumnName("LINHA_TABELA_ORIGEM");
            this.Property(t => t.ChegadaVeiculo).HasColumnName("CHEGADA_VEICULO");
            this.Property(t => t.SaidaVeiculo).HasColumnName("SAIDA_VEICULO");
            this.Property(t => t.ChegadaReprocesso).HasColumnName("CHEGADA_REPROCESSO");
            this.Property(t => t.SaidaReprocesso).HasColumnName("SAIDA_REPROCESSO");
            this.Property(t => t.ChegadaSuprimida).HasColumnName("CHEGADA_SUPRIMIDA");
            this.Property(t => t.SaidaSuprimida).HasColumnName("SAIDA_SUPRIMIDA");
            this.Property(t => t.ChegadaQuebraPlanejamento).HasColumnName("CHEGADA_QUEBRA_PLANEJAMENTO");
            this.Property(t => t.SaidaQuebraPlanejamento).HasColumnName("SAIDA_QUEBRA_PLANEJAMENTO");
            this.Property(t => t.ChegadaAtrasoOperacao).HasColumnName("CHEGADA_ATRASO_OPERACAO");
            this.Property(t => t.SaidaAtrasoOperacao).HasColumnName("SAIDA_ATRASO_OPERACAO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.TerminalAvulso).HasColumnName("TERMINAL_AVULSO");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.DescricaoLinha).HasColumnName("DESCRICAO_LINHA");
            this.Property(t => t.VelocidadeMedia).HasColumnName("VELOCIDADE_MEDIA");
            this.Property(t => t.Distancia).HasColumnName("DISTANCIA_ENLACE");
            // Hodometro1 and Hodometro2 read HODOMETRO and HODOMETRO_SOBRA, so the numeric
            // suffixes do not appear in the column names.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            // These two properties keep underscores that mirror their column names, unlike most of
            // the other properties.
            this.Property(t => t.Hodometro_Saida).HasColumnName("HODOMETRO_SAIDA");
            this.Property(t => t.Hodometro_Sobra_Saida).HasColumnName("HODOMETRO_SOBRA_SAIDA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            this.Property(t => t.CodigoVeiculoChegada).HasColumnName("CODIGO_VEICULO_CHEGADA");
            this.Property(t => t.CodigoVeiculoSaida).HasColumnName("CODIGO_VEICULO_SAIDA");
            this.Property(t => t.RelatorioKmPlanejada).HasColumnName("RELATORIO_KMPLANEJADA");
            this.Property(t => t.Consumo).HasColumnName("CONSUMO");
            this.Property(t => t.ConsumoAbsoluto).HasColumnName("CONSUMO_ABSOLUTO");
            this.Property(t => t.ConsumoParcial).HasColumnName("CONSUMO_PARCIAL");

            // Relationships
            this.HasRequired(t => t.LinhasTabelas)
                .WithMany(t => t.Terminais)
                .HasForeignKey(d => d.CodigoLinhasTabelas);
            // Each relationship names both its inverse collection and its foreign key, so EF does
            // not pair navigations by convention; being optional, CodigoLinhaTabelaOrigem must be
            // nullable and null means no origin row.
            this.HasOptional(t => t.LinhaTabelaOrigem)
                .WithMany(t => t.LinhasTerminaisOrigem)
                .HasForeignKey(d => d.CodigoLinhaTabelaOrigem);
            // Optional link to a Linha through CodigoLinha; a null CodigoLinha leaves Linha unset
            // when the entity is loaded.
            this.HasOptional(t => t.Linha)
                .WithMany(t => t.LinhasTerminais)
                .HasForeignKey(d => d.CodigoLinha);
            // Optional link to an Operacao through CodigoOperacao, exposed back on Operacao as its
            // LinhasTerminais collection.
            this.HasOptional(t => t.Operacao)
                .WithMany(t => t.LinhasTerminais)
                .HasForeignKey(d => d.CodigoOperacao);
        }
    }
}
