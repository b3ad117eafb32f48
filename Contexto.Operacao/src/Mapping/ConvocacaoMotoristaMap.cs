/*
 * Maps the ConvocacaoMotorista entity onto an existing table for Entity Framework 6: the
 * constructor sets the key, the table and schema, and an upper-case column name for each property,
 * so queries and inserts use those names rather than EF conventions.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class ConvocacaoMotoristaMap : EntityTypeConfiguration<ConvocacaoMotorista>
    {
        public ConvocacaoMotoristaMap()
        {
            HasKey(t => t.Codigo);
            // Identity makes EF leave Codigo out of INSERT statements and read back the value the
            // database generates after SaveChanges.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // The second argument is a schema name, so SQL addresses the table as
            // Firebird.CONVOCACOES_MOTORISTAS.
            ToTable("CONVOCACOES_MOTORISTAS", "Firebird");

            // Names must match the table exactly; a mismatch fails only when a query runs.
            // Unlisted properties fall back to their property names.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.DataAbertura).HasColumnName("DATA_ABERTURA");
            Property(t => t.DataComparecimento).HasColumnName("DATA_COMPARECIMENTO");
            Property(t => t.DataFechamento).HasColumnName("DATA_FECHAMENTO");
            Property(t => t.DataPrimeiraChamada).HasColumnName("DATA_PRIMEIRA_CHAMADA");
            Property(t => t.DataReferencia).HasColumnName("DATA_REFERENCIA");
            Property(t => t.DataSegundaChamada).HasColumnName("DATA_SEGUNDA_CHAMADA");
            Property(t => t.DataTerceiraChamada).HasColumnName("DATA_TERCEIRA_CHAMADA");
            Property(t => t.NomeMotorista).HasColumnName("NOME_MOTORISTA");
            Property(t => t.NumeroOcorrencias).HasColumnName("NUMERO_OCORRENCIAS");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            Property(t => t.ProvidenciaTomada).HasColumnName("PROVIDENCIA_TOMADA");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.MatriculaMotorista).HasColumnName("MATRICULA_MOTORISTA");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.Finalizado).HasColumnName("FINALIZADO");
        }
    }
}
