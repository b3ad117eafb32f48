/*
 * Maps AnexoConvocacao to the CONVOCACOES_MOTORISTAS_ANEXOS table in the Firebird schema, using
 * the EF6 fluent API. It sets an identity key and the column names, and declares no relationships.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class AnexoConvocacaoMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<AnexoConvocacao>
    {
        public AnexoConvocacaoMap()
        {

            // Chave Primaria
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //Mapeamento
            this.ToTable("CONVOCACOES_MOTORISTAS_ANEXOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoConvocacaoMotorista is mapped here only as a plain column, because this class
            // configures no navigation for it.
            this.Property(t => t.CodigoConvocacaoMotorista).HasColumnName("CODIGO_CONVOCACAO");
            this.Property(t => t.Comentario).HasColumnName("COMENTARIO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // DataHora is stored in DATA_INCLUSAO, and the file path in CAMINHO.
            this.Property(t => t.DataHora).HasColumnName("DATA_INCLUSAO");
            this.Property(t => t.NomeArquivo).HasColumnName("NOME_ARQUIVO");
            this.Property(t => t.CaminhoArquivo).HasColumnName("CAMINHO");

        }
    }
}
