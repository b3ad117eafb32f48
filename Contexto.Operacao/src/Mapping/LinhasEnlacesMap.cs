/*
 * Maps LinhaEnlace onto LINHAS_ENLACES in the Firebird schema, setting column names, string limits
 * and an optional link to Linha. Many columns use underscores while the properties are joined
 * words, so every property is given its column name explicitly. Only the Linha relationship is
 * declared here; LinhaEnlaceItinerario and LinhaEnlacePontoOnibus rows attach to this entity from
 * their own maps, through LinhasEnlacesItinerarios and LinhasEnlacesPontosOnibus.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class LinhasEnlacesMap : EntityTypeConfiguration<LinhaEnlace>
    {
        public LinhasEnlacesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Identificador may be null and is limited to 64 Unicode characters.
            this.Property(t => t.Identificador)
                .IsUnicode()
                .IsOptional()
                .HasMaxLength(64);

            this.Property(t => t.Descricao)
                .IsUnicode()
                .HasMaxLength(250);

            // Apagado is a required one-character fixed-length column, so it holds a
            // single-character flag and must be set before saving.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // IdentificadorGuid only gets a length limit; nothing here marks it required.
            this.Property(t => t.IdentificadorGuid)
                .HasMaxLength(3072);

            // Table & Column Mappings
            this.ToTable("LINHAS_ENLACES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            this.Property(t => t.CodigoGrupoEntidadeIni).HasColumnName("CODIGOGRUPOENTIDADEINI");
            this.Property(t => t.CodigoGrupoEntidadeFim).HasColumnName("CODIGOGRUPOENTIDADEFIM");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.DistanciaTotal).HasColumnName("DISTANCIATOTAL");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // From here the column names use underscores, e.g. DistanciaAfastamento maps to
            // DISTANCIA_AFASTAMENTO, while earlier ones are joined, like DISTANCIATOTAL.
            this.Property(t => t.DistanciaAfastamento).HasColumnName("DISTANCIA_AFASTAMENTO");
            this.Property(t => t.CompressaoEntradaAtiva).HasColumnName("COMPRESSAO_ENTRADA_ATIVA");
            this.Property(t => t.CompressaoEntradaInativa).HasColumnName("COMPRESSAO_ENTRADA_INATIVA");
            this.Property(t => t.CompressaoSaida).HasColumnName("COMPRESSAO_SAIDA");
            this.Property(t => t.TerminalSaida).HasColumnName("TERMINAL_SAIDA");
            // The tolerance columns shorten CHEGADA to CHEG, so these names cannot be derived from
            // the property names.
            this.Property(t => t.ToleranciaChegadaAdiantada).HasColumnName("TOLERANCIA_CHEG_ADIANTADA");
            this.Property(t => t.ToleranciaChegadaAtrasada).HasColumnName("TOLERANCIA_CHEG_ATRASADA");
            this.Property(t => t.ToleranciaSaidaAdiantada).HasColumnName("TOLERANCIA_SAIDA_ADIANTADA");
            this.Property(t => t.ToleranciaSaidaAtrasada).HasColumnName("TOLERANCIA_SAIDA_ATRASADA");
            this.Property(t => t.IdentificadorGuid).HasColumnName("IDENTIFICADOR_GUID");
            this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
            this.Property(t => t.Plataforma).HasColumnName("PLATAFORMA");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.DataFinalizado).HasColumnName("DATA_FINALIZADO");

            // Relationships
            this.HasOptional(t => t.Linha)
                .WithMany(t => t.LinhasEnlaces)
                .HasForeignKey(d => d.CodigoLinha);

        }
    }
}
