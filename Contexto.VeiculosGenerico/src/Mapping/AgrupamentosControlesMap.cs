/*
 * Maps the AgrupamentoControle entity onto the AGRUPAMENTO_CONTROLE table for Entity Framework,
 * binding four properties to columns. Codigo is the key and is filled in by the database on
 * insert, so new rows are saved without a key value and receive one back.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;


namespace Contexto.VeiculosGenerico.Mapping
{
    public class AgrupamentosControlesMap : EntityTypeConfiguration<AgrupamentoControle>
    {
        #region Metodos

        public AgrupamentosControlesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("AGRUPAMENTO_CONTROLE", "Firebird");

            // This configures the same Codigo property as the key lines above. The settings add
            // up, so this call only supplies the column name.
            Property(t => t.Codigo)
                .HasColumnName("CODIGO");

            Property(t => t.CodigoTipoTelemetria)
               .HasColumnName("CODIGO_TIPO_TELEMTRIA");

            Property(t => t.Descricao)
                .HasColumnName("DESCRICAO");

            Property(t => t.Identificador)
                .HasColumnName("IDENTIFICADOR");

        }

        #endregion

    }
}
