using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps a link between two entity groups of a line to LINHAS_ENLACES, with its tolerances,
    /// validity range and compression settings.
    /// </summary>
    public class LinhaEnlaceMap : EntityTypeConfiguration<LinhaEnlace>
    {
        public LinhaEnlaceMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Identificador may be null; values longer than 64 characters fail Entity Framework
            // validation before reaching the database.
            Property(t => t.Identificador)
                .IsUnicode()
                .IsOptional()
                .HasMaxLength(64);

            Property(t => t.Descricao)
                .IsUnicode()
                .HasMaxLength(250);

            // Apagado is a required single fixed-length character, so a null or empty value fails
            // validation on save.
            Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // IdentificadorGuid allows up to 3072 characters, far beyond a plain GUID text, so
            // longer content is accepted here.
            Property(t => t.IdentificadorGuid)
                .HasMaxLength(3072);

            // Table & Column Mappings
            ToTable("LINHAS_ENLACES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            Property(t => t.CodigoGrupoEntidadeIni).HasColumnName("CODIGOGRUPOENTIDADEINI");
            Property(t => t.CodigoGrupoEntidadeFim).HasColumnName("CODIGOGRUPOENTIDADEFIM");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.DistanciaTotal).HasColumnName("DISTANCIATOTAL");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            // Several column names use underscores while the older ones do not; each name must
            // match the table exactly or queries fail.
            Property(t => t.DistanciaAfastamento).HasColumnName("DISTANCIA_AFASTAMENTO");
            Property(t => t.CompressaoEntradaAtiva).HasColumnName("COMPRESSAO_ENTRADA_ATIVA");
            Property(t => t.CompressaoEntradaInativa).HasColumnName("COMPRESSAO_ENTRADA_INATIVA");
            Property(t => t.CompressaoSaida).HasColumnName("COMPRESSAO_SAIDA");
            Property(t => t.TerminalSaida).HasColumnName("TERMINAL_SAIDA");
            Property(t => t.ToleranciaChegadaAdiantada).HasColumnName("TOLERANCIA_CHEG_ADIANTADA");
            Property(t => t.ToleranciaChegadaAtrasada).HasColumnName("TOLERANCIA_CHEG_ATRASADA");
            Property(t => t.ToleranciaSaidaAdiantada).HasColumnName("TOLERANCIA_SAIDA_ADIANTADA");
            Property(t => t.ToleranciaSaidaAtrasada).HasColumnName("TOLERANCIA_SAIDA_ATRASADA");
            Property(t => t.IdentificadorGuid).HasColumnName("IDENTIFICADOR_GUID");
            Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
            // The link's owning line is optional, so CodigoLinha may be null and Linha then stays
            // empty.
            Property(t => t.Plataforma).HasColumnName("PLATAFORMA");
            Property(t => t.Ativo).HasColumnName("ATIVO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.DataFinalizado).HasColumnName("DATA_FINALIZADO");

            // Relationships
            HasOptional(t => t.Linha)
                .WithMany(t => t.LinhasEnlaces)
                .HasForeignKey(d => d.CodigoLinha);
        }
    }
}
