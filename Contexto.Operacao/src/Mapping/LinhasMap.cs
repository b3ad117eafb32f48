/*
 * Configures how Entity Framework maps the Linha entity onto the LINHAS table: its identity key,
 * string lengths and one-character flags, a column name for each property, and its required link
 * to an Empresa. The constructor only records these rules, and EF applies them when it builds the
 * model.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class LinhasMap : EntityTypeConfiguration<Linha>
    {
        public LinhasMap()
        {
            #region Identificacoes
            this.HasKey(t => t.Codigo);

            // Identity means the database assigns CODIGO on insert and EF reads it back
            // afterwards, so a value set on a new Linha is not sent in the insert.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            #endregion

            #region Características
            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            this.Property(t => t.Identificador)
              .HasMaxLength(64);

            // Apagado, Ativo and Atualizado are each a non-null, fixed-length column holding
            // exactly one character. IsRequired makes EF validation reject a null value when
            // saving.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Cor)
                .HasMaxLength(64);

            // Required fixed-length column of 22 characters, unlike the one-character flags around
            // it.
            this.Property(t => t.TipoComboio)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(22);

            this.Property(t => t.Ativo)
            .IsRequired()
              .IsFixedLength()
              .HasMaxLength(1);

            this.Property(t => t.Atualizado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            #endregion            
            
            #region Tabela & Relacionamentos
            // Several properties configured above are configured again here. EF merges both calls
            // for the same property, so a length set earlier and a column name set here apply
            // together.
            this.ToTable("LINHAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Codigoempresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.TipoComboio).HasColumnName("TIPOCOMBOIO");
            // Properties given only a column name, such as this one, keep the type and nullability
            // EF infers from their CLR types.
            this.Property(t => t.MaximoAdiantadoIniciaFcv).HasColumnName("MAXIMO_ADIANTADO_INICIA_FCV");
            this.Property(t => t.CodigoLinhaOrigem).HasColumnName("CODIGO_LINHA_ORIGEM");
            this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.Atualizado).HasColumnName("ATUALIZADO");
            this.Property(t => t.TempoIniciaFcvSegundoRt).HasColumnName("TEMPO_INICIA_FCV_SEGUNDO_RT");
            this.Property(t => t.Screenshot).HasColumnName("SCREENSHOT");
            this.Property(t => t.DataUltimaAlteracao).HasColumnName("DATA_ULTIMA_ALTERACAO");
            this.Property(t => t.CriarItinerarioAutomatico)
                .HasColumnName("BUS_CRIAR_ITINERARIO");

            this.Property(t => t.CriarPontoOnibusAutomatico)
                .HasColumnName("BUS_CRIAR_PONTO_ONIBUS");

            this.Property(t => t.HomologarPontoOnibusAutomatico)
                .HasColumnName("BUS_PTO_ONIBUS_HOMOLOG");

            #endregion
            // Each Linha must have an Empresa, linked through Codigoempresa, and appears in that
            // Empresa's Linhas collection.
            this.HasRequired(t => t.Empresa)
            .WithMany(t => t.Linhas)
                .HasForeignKey(d => d.Codigoempresa);

        }
    }
}
