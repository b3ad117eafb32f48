/*
 * Maps RotasTrechosInstrucoes onto table ROTAS_TRECHOS_INSTRUCOES in schema Firebird: a
 * database-generated Codigo with a Descricao and an Icone.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class RotasTrechosInstrucoesMap: EntityTypeConfiguration<Entidades.RotasTrechosInstrucoes>
	{
		public RotasTrechosInstrucoesMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Table & Column Mappings
			this.ToTable("ROTAS_TRECHOS_INSTRUCOES", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			// No length or required rules are set, so EF runs no size check on these values before
			// saving.
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
			this.Property(t => t.Icone).HasColumnName("ICONE");
		}
	}

}
