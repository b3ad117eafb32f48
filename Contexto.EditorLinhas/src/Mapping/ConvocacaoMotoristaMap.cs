/*
 * Maps the ConvocacaoMotorista entity onto the CONVOCACOES_MOTORISTAS table for Entity Framework 6
 * Code First. The constructor sets Codigo as a database-generated key, names the table and schema,
 * and ties each property to an upper-case column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class ConvocacaoMotoristaMap : EntityTypeConfiguration<ConvocacaoMotorista>
    {
        public ConvocacaoMotoristaMap()
        {
            this.HasKey(t => t.Codigo);

            // With Identity, EF leaves Codigo out of the INSERT and reads the value the database
            // assigned back into the entity after saving.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // The second argument is the schema, so queries target
            // Firebird.CONVOCACOES_MOTORISTAS.
            this.ToTable("CONVOCACOES_MOTORISTAS", "Firebird");
            // Any entity property not mapped below keeps EF's default column name, which is the
            // property name itself.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.DataAbertura).HasColumnName("DATA_ABERTURA");
            this.Property(t => t.DataComparecimento).HasColumnName("DATA_COMPARECIMENTO");
            this.Property(t => t.DataFechamento).HasColumnName("DATA_FECHAMENTO");
            this.Property(t => t.DataPrimeiraChamada).HasColumnName("DATA_PRIMEIRA_CHAMADA");
            this.Property(t => t.DataReferencia).HasColumnName("DATA_REFERENCIA");
            this.Property(t => t.DataSegundaChamada).HasColumnName("DATA_SEGUNDA_CHAMADA");
            this.Property(t => t.DataTerceiraChamada).HasColumnName("DATA_TERCEIRA_CHAMADA");
            this.Property(t => t.NomeMotorista).HasColumnName("NOME_MOTORISTA");
            this.Property(t => t.NumeroOcorrencias).HasColumnName("NUMERO_OCORRENCIAS");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.ProvidenciaTomada).HasColumnName("PROVIDENCIA_TOMADA");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.MatriculaMotorista).HasColumnName("MATRICULA_MOTORISTA");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.Finalizado).HasColumnName("FINALIZADO");
        }
    }
}
