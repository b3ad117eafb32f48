/*
 * Configures how Entity Framework maps the Linha entity to the LINHAS table in the Firebird
 * schema. It sets the key and its generated value, the string sizes, the property-to-column names
 * and the required link to Empresa. The constructor only records these rules, and Entity Framework
 * reads them when it builds the model, before any query or save reaches the table.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class LinhaMap : EntityTypeConfiguration<Linha>
    {
        public LinhaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
                
            // Lengths set the size of the string columns. Descricao allows up to 250 characters
            // and, with no IsRequired, stays nullable, as do Identificador and Cor.
            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            this.Property(t => t.Identificador)
                .HasMaxLength(64);

            // Apagado, Ativo and Atualizado share one shape: a required, fixed-length column
            // exactly one character wide, so each holds a single character and none may be null.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Cor)
                .HasMaxLength(64);

            // TipoComboio is also required and fixed-length, but 22 characters wide, so every
            // stored value occupies the full 22-character column.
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

            // Table & Column Mappings
            this.ToTable("LINHAS", "Firebird");
            // Every mapped property gets its column name here, including ones with no settings
            // above. Properties such as VigenciaDe, Screenshot or DataUltimaAlteracao get no
            // length or required facets and keep Entity Framework's conventions for their types.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Codigoempresa is the foreign key of the required Empresa relationship declared at
            // the end, so every Linha row must reference an existing Empresa.
            this.Property(t => t.Codigoempresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.TipoComboio).HasColumnName("TIPOCOMBOIO");
            this.Property(t => t.MaximoAdiantadoIniciaFcv).HasColumnName("MAXIMO_ADIANTADO_INICIA_FCV");
            this.Property(t => t.CodigoLinhaOrigem).HasColumnName("CODIGO_LINHA_ORIGEM");
            this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.Atualizado).HasColumnName("ATUALIZADO");
            this.Property(t => t.TempoIniciaFcvSegundoRt).HasColumnName("TEMPO_INICIA_FCV_SEGUNDO_RT");
            this.Property(t => t.Screenshot).HasColumnName("SCREENSHOT");
            this.Property(t => t.DataUltimaAlteracao).HasColumnName("DATA_ULTIMA_ALTERACAO");
            // The property names and column names differ on these three lines (BUS_ prefix,
            // shortened names), so the C# names cannot be used to guess the columns, and a rename
            // on either side must be repeated here.
            this.Property(t => t.CriarItinerarioAutomatico).HasColumnName("BUS_CRIAR_ITINERARIO");
            this.Property(t => t.CriarPontoOnibusAutomatico).HasColumnName("BUS_CRIAR_PONTO_ONIBUS");
            this.Property(t => t.HomologarPontoOnibusAutomatico).HasColumnName("BUS_PTO_ONIBUS_HOMOLOG");

            // Relationships
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Linhas)
                .HasForeignKey(d => d.Codigoempresa);
        }
    }
}
