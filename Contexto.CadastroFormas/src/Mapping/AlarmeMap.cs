/*
 * Maps the Alarme entity to the ALARMES table of the Firebird schema, with its key, sizes, column
 * names and an optional link to OperacaoTecnologia. Codigo uses DatabaseGeneratedOption.None, so
 * code creating an Alarme must set the key itself before saving.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
	public class AlarmeMap : EntityTypeConfiguration<Alarme>
	{
		public AlarmeMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);

			//Propriedades
			this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
			this.Property(t => t.Descricao).HasMaxLength(250);
			// Modelo and Apagado are required one-character fixed-length columns.
			this.Property(t => t.Modelo).IsRequired().IsFixedLength().HasMaxLength(1);
			this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("ALARMES", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
			this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
			this.Property(t => t.Modelo).HasColumnName("MODELO");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");
			// CodigoOperacoes is the foreign key of the optional OperacaoTecnologia link below, so
			// it may be null and an alarm can exist without an operation.
			this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");

			// Relationships
			this.HasOptional(t => t.OperacaoTecnologia)
				.WithMany(t => t.Alarme)
				.HasForeignKey(d => d.CodigoOperacoes);
		}
	}
}
