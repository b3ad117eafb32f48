/*
 * Maps Setor onto SETORES in schema Firebird for Entity Framework. Codigo is a key the database
 * generates, so a new row gets its value only after SaveChanges, and Apagado is a required
 * one-character fixed column. The rest binds properties to columns, several under shortened names,
 * with no lengths, nullability or relationships configured here.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class SetoresMap : EntityTypeConfiguration<Setor>
	{

		public SetoresMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Only Apagado carries length and nullability rules; the other columns take whatever
			// Entity Framework infers from their CLR types.
			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("SETORES", "Firebird");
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
			// This column has an underscore, CHAVE_ESTRANGEIRA, unlike CHAVEESTRANGEIRA in the
			// REFERENCIAS mapping.
			this.Property(t => t.ChaveEstrangeira).HasColumnName("CHAVE_ESTRANGEIRA");
			this.Property(t => t.VerificaPacman).HasColumnName("VERIFICA_PACMAN");
			this.Property(t => t.Ativo).HasColumnName("ATIVO");
			this.Property(t => t.VerificaInconformidade).HasColumnName("VERIFICA_INCONFORMIDADE");
			// From here down, property and column names differ, for example ToleranciaTipoMinimo
			// to TOLERANCIA_TPO_MIN. Renaming a column means editing the string, not the property.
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

		}
	}

}
