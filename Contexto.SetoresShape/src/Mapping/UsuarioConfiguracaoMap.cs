/*
 * Maps UsuarioConfiguracao to USUARIOS_CONFIGURACAO in the Firebird schema, keyed by a
 * store-generated Codigo, with company and user codes and per-user settings columns for stop
 * times, last visible positions, a locate tool and the agrupamento and deslize limits. No length
 * or required rules are set, so column facets follow the model's conventions.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    public class UsuarioConfiguracaoMap: EntityTypeConfiguration<UsuarioConfiguracao>
    {
        public UsuarioConfiguracaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("USUARIOS_CONFIGURACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // Each property maps to a column made of its words in uppercase joined by underscores.
            this.Property(t => t.TempoVeiculoParadoApartir).HasColumnName("TEMPO_VEICULO_PARADO_APARTIR");
            this.Property(t => t.TempoVeiculoParadoAcima).HasColumnName("TEMPO_VEICULO_PARADO_ACIMA");
            this.Property(t => t.UltimasPosicoesVisiveisDe).HasColumnName("ULTIMAS_POSICOES_VISIVEIS_DE");
            this.Property(t => t.UltimasPosicoesVisiveisAte).HasColumnName("ULTIMAS_POSICOES_VISIVEIS_ATE");
            // The properties are spelled Matragem while the columns read METRAGEM; renaming either
            // side means changing these two lines.
            this.Property(t => t.UltimasPosicoesMatragemDe).HasColumnName("ULTIMAS_POSICOES_METRAGEM_DE");
            this.Property(t => t.UltimasPosicoesMatragemAte).HasColumnName("ULTIMAS_POSICOES_METRAGEM_ATE");
            this.Property(t => t.FerramentaVisivelLocalizacao).HasColumnName("FERRAMENTA_VISIVEL_LOCALIZACAO");
            // Without the this. prefix these call the same inherited Property method as the lines
            // above.
            Property(t => t.LimiteAgrupamentoVeiculo).HasColumnName("LIMITE_AGRUPAMENTO_VEICULO");
            Property(t => t.LimiteDeslizeVeiculo).HasColumnName("LIMITE_DESLIZE_VEICULO");
        }
    }
}
