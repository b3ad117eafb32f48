/*
 * Maps the OperacaoSetor entity for Entity Framework onto table OPERACOES_SETORES in schema
 * Firebird, binding each property to an upper-case column and letting the database generate the
 * key.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class OperacaoSetorMap: EntityTypeConfiguration<Entidades.OperacaoSetor>
	{
		public OperacaoSetorMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			// Identity means the database assigns Codigo on insert, and EF reads the new value
			// back after SaveChanges.
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Table & Column Mappings
			this.ToTable("OPERACOES_SETORES", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
			this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
			this.Property(t => t.CodigoAgenda).HasColumnName("CODIGOAGENDA");
		}
	}

}
