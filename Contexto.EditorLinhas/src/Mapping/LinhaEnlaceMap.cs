using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaEnlace to LINHAS_ENLACES. Its itinerary, bus-stop and desvio rows point back here
    /// through CodigoEnlace.
    /// </summary>
    public class LinhaEnlaceMap : EntityTypeConfiguration<LinhaEnlace>
    {
        public LinhaEnlaceMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Identificador is Unicode, nullable and at most 64 characters, and EF validation
            // rejects a longer value on save.
            Property(t => t.Identificador)
                .IsUnicode()
                .IsOptional()
                .HasMaxLength(64);

            Property(t => t.Descricao)
                .IsUnicode()
                .HasMaxLength(250);

            Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // EF rejects an IdentificadorGuid longer than 3072 characters.
            Property(t => t.IdentificadorGuid)
                .HasMaxLength(3072);

            ToTable("LINHAS_ENLACES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            Property(t => t.CodigoGrupoEntidadeIni).HasColumnName("CODIGOGRUPOENTIDADEINI");
            Property(t => t.CodigoGrupoEntidadeFim).HasColumnName("CODIGOGRUPOENTIDADEFIM");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.DistanciaTotal).HasColumnName("DISTANCIATOTAL");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            // Naming styles are mixed across these columns, e.g. DISTANCIATOTAL has no underscore
            // while DISTANCIA_AFASTAMENTO has one, so copy each name exactly from the table.
            Property(t => t.DistanciaAfastamento).HasColumnName("DISTANCIA_AFASTAMENTO");
            Property(t => t.CompressaoEntradaAtiva).HasColumnName("COMPRESSAO_ENTRADA_ATIVA");
            Property(t => t.CompressaoEntradaInativa).HasColumnName("COMPRESSAO_ENTRADA_INATIVA");
            Property(t => t.CompressaoSaida).HasColumnName("COMPRESSAO_SAIDA");
            Property(t => t.TerminalSaida).HasColumnName("TERMINAL_SAIDA");
            // The tolerance columns shorten CHEGADA to CHEG.
            Property(t => t.ToleranciaChegadaAdiantada).HasColumnName("TOLERANCIA_CHEG_ADIANTADA");
            Property(t => t.ToleranciaChegadaAtrasada).HasColumnName("TOLERANCIA_CHEG_ATRASADA");
            Property(t => t.ToleranciaSaidaAdiantada).HasColumnName("TOLERANCIA_SAIDA_ADIANTADA");
            Property(t => t.ToleranciaSaidaAtrasada).HasColumnName("TOLERANCIA_SAIDA_ATRASADA");
            Property(t => t.IdentificadorGuid).HasColumnName("IDENTIFICADOR_GUID");
            Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
            Property(t => t.Plataforma).HasColumnName("PLATAFORMA");
            Property(t => t.Ativo).HasColumnName("ATIVO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.DataFinalizado).HasColumnName("DATA_FINALIZADO");

            // This link is optional, so CodigoLinha may be null and a LinhaEnlace can exist
            // without a Linha.
            HasOptional(t => t.Linha)
                .WithMany(t => t.LinhasEnlaces)
                .HasForeignKey(d => d.CodigoLinha);
        }
    }
}
