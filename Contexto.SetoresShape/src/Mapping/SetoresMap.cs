/*
 * Configures Entity Framework to map Setor to the SETORES table in the Firebird schema, with
 * Codigo as a store-generated key and every property tied to an uppercase column. Apagado is set
 * as a required fixed-width column of length one. Each sector must have a SetorTipo, joined
 * through CodigoTipo, and SetorTipo lists its sectors in its Setor collection.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    public class SetoresMap : EntityTypeConfiguration<Setor>
    {
        public SetoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Identity means Codigo is not sent on insert; the value the database generates is
            // read back after saving.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES", "Firebird");
            // Each line below ties a property to its column; a property left out would keep its
            // own name as the column name.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.Cor).HasColumnName("COR");
            // Because of the rules set above, a null or longer value in Apagado fails validation
            // on save.
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Garagem).HasColumnName("GARAGEM");
            this.Property(t => t.Frequencia).HasColumnName("FREQUENCIA");
            this.Property(t => t.Turno).HasColumnName("TURNO");
            this.Property(t => t.ChaveEstrangeira).HasColumnName("CHAVE_ESTRANGEIRA");
            this.Property(t => t.VerificaPacman).HasColumnName("VERIFICA_PACMAN");
            this.Property(t => t.Ativo).HasColumnName("ATIVO");
            this.Property(t => t.VerificaInconformidade).HasColumnName("VERIFICA_INCONFORMIDADE");
            // Column names here are shortened, e.g. ToleranciaTipoMinimo maps to
            // TOLERANCIA_TPO_MIN, so raw SQL against this table must use these column names.
            this.Property(t => t.ToleranciaTipoMinimo).HasColumnName("TOLERANCIA_TPO_MIN");
            this.Property(t => t.ToleranciaTipoMaximo).HasColumnName("TOLERANCIA_TPO_MAX");
            this.Property(t => t.ToleranciaDistanciaMinima).HasColumnName("TOLERANCIA_DIST_MIN");
            this.Property(t => t.ToleranciaDistanciaMaxima).HasColumnName("TOLERANCIA_DIST_MAX");
            this.Property(t => t.CorTipoMin).HasColumnName("COR_TPO_MIN");
            this.Property(t => t.CorTipoMax).HasColumnName("COR_TPO_MAX");
            this.Property(t => t.CorDistanciaMinima).HasColumnName("COR_DIST_MIN");
            this.Property(t => t.CorDistanciaMaxima).HasColumnName("COR_DIST_MAX");
            this.Property(t => t.CentroLatitude).HasColumnName("CENTRO_LATITUDE");
            this.Property(t => t.CentroLongitude).HasColumnName("CENTRO_LONGITUDE");
            this.Property(t => t.Crc).HasColumnName("CRC");
            this.Property(t => t.VerificaTrechoDesabilitado).HasColumnName("VERIFICA_TRECHO_DESABILITADO");

            // Relationships
            this.HasRequired(t => t.SetorTipo)
                .WithMany(t => t.Setor)
                .HasForeignKey(t => t.CodigoTipo);

        }
    }
}
