using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Entity Framework mapping for Setor onto the SETORES table in the "Firebird" schema; the
    /// model's property names differ from the column names, so every column is named explicitly
    /// below.
    /// </summary>
    public class SetoresMap : EntityTypeConfiguration<Setor>
    {
        public SetoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado is stored as a required single fixed-length character, so a null or longer
            // value fails validation before it reaches the database.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES", "Firebird");
            // Codigo is identity-generated, so any value set on a new Setor is ignored and the key
            // is read back after insert.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Garagem).HasColumnName("GARAGEM");
            this.Property(t => t.Frequencia).HasColumnName("FREQUENCIA");
            this.Property(t => t.Turno).HasColumnName("TURNO");
            this.Property(t => t.ChaveEstrangeira).HasColumnName("CHAVE_ESTRANGEIRA");
            this.Property(t => t.VerificaPacman).HasColumnName("VERIFICA_PACMAN");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.VerificaInconformidade).HasColumnName("VERIFICA_INCONFORMIDADE");
            // The four tolerance columns abbreviate "TIPO" as "TPO" and "DISTANCIA" as "DIST"; the
            // property names spell them out, so a renamed column must be changed here too.
            this.Property(t => t.ToleranciaTipoMinimo).HasColumnName("TOLERANCIA_TPO_MIN");
            this.Property(t => t.ToleranciaTipoMaximo).HasColumnName("TOLERANCIA_TPO_MAX");
            this.Property(t => t.ToleranciaDistanciaMinima).HasColumnName("TOLERANCIA_DIST_MIN");
            this.Property(t => t.ToleranciaDistanciaMaxima).HasColumnName("TOLERANCIA_DIST_MAX");
            // Each tolerance limit has a matching colour column with the same abbreviations.
            this.Property(t => t.CorTipoMin).HasColumnName("COR_TPO_MIN");
            this.Property(t => t.CorTipoMax).HasColumnName("COR_TPO_MAX");
            this.Property(t => t.CorDistanciaMinima).HasColumnName("COR_DIST_MIN");
            this.Property(t => t.CorDistanciaMaxima).HasColumnName("COR_DIST_MAX");
            this.Property(t => t.CentroLatitude).HasColumnName("CENTRO_LATITUDE");
            this.Property(t => t.CentroLongitude).HasColumnName("CENTRO_LONGITUDE");
            this.Property(t => t.Crc).HasColumnName("CRC");
            this.Property(t => t.VerificaTrechoDesabilitado).HasColumnName("VERIFICA_TRECHO_DESABILITADO");
        }
    }
}
