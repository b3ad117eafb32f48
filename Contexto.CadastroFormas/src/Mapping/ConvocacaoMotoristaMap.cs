/*
 * Maps ConvocacaoMotorista to CONVOCACOES_MOTORISTAS in the Firebird schema. Only the key and
 * column names are set: there are no lengths, required flags or relationships. Sizes and
 * nullability therefore follow EF conventions for each property type.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class ConvocacaoMotoristaMap : EntityTypeConfiguration<ConvocacaoMotorista>
    {
        public ConvocacaoMotoristaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            //Propriedades
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("CONVOCACOES_MOTORISTAS", "Firebird");
            // Codigo is an identity column, so EF leaves it unset on insert and reads the
            // generated value back after saving.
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
            // CodigoEmpresa and MatriculaMotorista are plain columns here; no navigation is
            // configured, so EF does not enforce a link to a company or a driver.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.MatriculaMotorista).HasColumnName("MATRICULA_MOTORISTA");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.Finalizado).HasColumnName("FINALIZADO");
        }
    }
}
