/*
 * Entity Framework configuration that maps Setor to the SETORES table in the Firebird schema, with
 * a database-generated Codigo key and explicit column names for every property. It also declares a
 * required many-to-one link to MacroSetor through CodigoMacroSetor. The inverse end is
 * MacroSetor.Setor, so EF can navigate both ways.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorMap : EntityTypeConfiguration<Setor>
    {
        public SetorMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado is a non-nullable fixed-length column of one character. EF's save-time
            // validation rejects a null value or a longer string, and a Code First schema would
            // create it as a single fixed character.
            Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // The second argument of ToTable is the schema, so the table is addressed as
            // Firebird.SETORES.
            ToTable("SETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apelido).HasColumnName("APELIDO");
            Property(t => t.Cor).HasColumnName("COR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Garagem).HasColumnName("GARAGEM");
            Property(t => t.Frequencia).HasColumnName("FREQUENCIA");
            Property(t => t.Turno).HasColumnName("TURNO");
            // ChaveEstrangeira is only a plain column here. No relationship is configured on it,
            // unlike CodigoMacroSetor below.
            Property(t => t.ChaveEstrangeira).HasColumnName("CHAVE_ESTRANGEIRA");
            Property(t => t.VerificaPacman).HasColumnName("VERIFICA_PACMAN");
            Property(t => t.Ativo).HasColumnName("ATIVO");
            Property(t => t.VerificaInconformidade).HasColumnName("VERIFICA_INCONFORMIDADE");
            // Property and column names diverge here, for example ToleranciaTipoMinimo maps to
            // TOLERANCIA_TPO_MIN. Renaming either side means changing this mapping too, or queries
            // will use a wrong column.
            Property(t => t.ToleranciaTipoMinimo).HasColumnName("TOLERANCIA_TPO_MIN");
            Property(t => t.ToleranciaTipoMaximo).HasColumnName("TOLERANCIA_TPO_MAX");
            Property(t => t.ToleranciaDistanciaMinima).HasColumnName("TOLERANCIA_DIST_MIN");
            Property(t => t.ToleranciaDistanciaMaxima).HasColumnName("TOLERANCIA_DIST_MAX");
            Property(t => t.CorTipoMin).HasColumnName("COR_TPO_MIN");
            Property(t => t.CorTipoMax).HasColumnName("COR_TPO_MAX");
            Property(t => t.CorDistanciaMinima).HasColumnName("COR_DIST_MIN");
            Property(t => t.CorDistanciaMaxima).HasColumnName("COR_DIST_MAX");
            // The centre coordinates are mapped as ordinary columns, and no range or precision is
            // set in this configuration.
            Property(t => t.CentroLatitude).HasColumnName("CENTRO_LATITUDE");
            Property(t => t.CentroLongitude).HasColumnName("CENTRO_LONGITUDE");
            Property(t => t.Crc).HasColumnName("CRC");
            // After this line, HasRequired makes CodigoMacroSetor the non-nullable foreign key to
            // MacroSetor, so a Setor cannot be saved without a parent MacroSetor.
            Property(t => t.VerificaTrechoDesabilitado).HasColumnName("VERIFICA_TRECHO_DESABILITADO");

            // Relationships
            HasRequired(t => t.MacroSetor)
                .WithMany(t => t.Setor)
                .HasForeignKey(d => d.CodigoMacroSetor);
        }
    }
}
