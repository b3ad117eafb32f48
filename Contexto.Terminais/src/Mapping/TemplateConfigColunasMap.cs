/*
 * Maps TemplateConfigColunas to table TEMPLATE_CONFIG_COLUNAS in schema Firebird. Each row must
 * belong to one TemplateConfig through CodigoTemplateConfig and appears in that config's Colunas
 * collection. Most settings come in pairs: a Descricao text and an Exibe flag for the same display
 * column. A few flags have no text, and the row also holds ordering and rounding values. Every
 * column name is given explicitly, so the SQL uses these strings and not the property names.
 */
using Contexto.Terminais.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Terminais.Mapping
{
    public class TemplateConfigColunasMap : EntityTypeConfiguration<TemplateConfigColunas>
    {
        public TemplateConfigColunasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity means the database assigns CODIGO on insert and Entity Framework reads the
            // value back after saving, so a Codigo set on a new entity is not sent.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TEMPLATE_CONFIG_COLUNAS", "Firebird");
            // Renaming a property here changes only the C# side. The HasColumnName string must
            // keep matching the table or queries will fail at run time.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTemplateConfig).HasColumnName("CODIGO_TEMPLATE_CONFIG");
            this.Property(t => t.DescricaoHorario).HasColumnName("DESCRICAO_HORARIO");
            this.Property(t => t.ExibeHorario).HasColumnName("EXIBE_HORARIO");
            this.Property(t => t.DescricaoLinha).HasColumnName("DESCRICAO_LINHA");
            this.Property(t => t.ExibeLinha).HasColumnName("EXIBE_LINHA");
            this.Property(t => t.DescricaoOrigem).HasColumnName("DESCRICAO_ORIGEM");
            this.Property(t => t.ExibeOrigem).HasColumnName("EXIBE_ORIGEM");
            this.Property(t => t.DescricaoDestino).HasColumnName("DESCRICAO_DESTINO");
            this.Property(t => t.ExibeDestino).HasColumnName("EXIBE_DESTINO");
            this.Property(t => t.DescricaoCadeirante).HasColumnName("DESCRICAO_CADEIRANTE");
            this.Property(t => t.ExibeCadeirante).HasColumnName("EXIBE_CADEIRANTE");
            this.Property(t => t.DescricaoProximoTerminal).HasColumnName("DESCRICAO_PROXIMO_TERMINAL");
            this.Property(t => t.ExibeProximoTerminal).HasColumnName("EXIBE_PROXIMO_TERMINAL");
            // The Um, Dois and Tres properties map to columns ending in _1, _2 and _3. For
            // example, DescricaoChegadaPrevistaDois reads DESCRICAO_CHEGADA_PREVISTA_2.
            this.Property(t => t.DescricaoChegadaPrevistaUm).HasColumnName("DESCRICAO_CHEGADA_PREVISTA_1");
            this.Property(t => t.ExibeChegadaPrevistaUm).HasColumnName("EXIBE_CHEGADA_PREVISTA_1");
            this.Property(t => t.DescricaoChegadaPrevistaDois).HasColumnName("DESCRICAO_CHEGADA_PREVISTA_2");
            this.Property(t => t.ExibeChegadaPrevistaDois).HasColumnName("EXIBE_CHEGADA_PREVISTA_2");
            this.Property(t => t.DescricaoChegadaPrevistaTres).HasColumnName("DESCRICAO_CHEGADA_PREVISTA_3");
            this.Property(t => t.ExibeChegadaPrevistaTres).HasColumnName("EXIBE_CHEGADA_PREVISTA_3");
            this.Property(t => t.DescricaoTipo).HasColumnName("DESCRICAO_TIPO");
            this.Property(t => t.ExibeTipo).HasColumnName("EXIBE_TIPO");
            this.Property(t => t.DescricaoAproximacao).HasColumnName("DESCRICAO_APROXIMACAO");
            this.Property(t => t.ExibeAproximacao).HasColumnName("EXIBE_APROXIMACAO");
            // These two Descricao properties map to TEXTO_APROXIMADO and TEXTO_DENTRO_TERMINAL.
            // Their column names have no DESCRICAO_ prefix, unlike the other text columns.
            this.Property(t => t.DescricaoTextoAproximado).HasColumnName("TEXTO_APROXIMADO");
            this.Property(t => t.ExibeTextoAproximado).HasColumnName("EXIBE_TEXTO_APROXIMADO");
            this.Property(t => t.DescricaoTextoDentroTerminal).HasColumnName("TEXTO_DENTRO_TERMINAL");
            this.Property(t => t.ExibeTextoDentroTerminal).HasColumnName("EXIBE_TEXTO_DENTRO_TERMINAL");
            this.Property(t => t.DescricaoDistancia).HasColumnName("DESCRICAO_DISTANCIA");
            this.Property(t => t.ExibeDistancia).HasColumnName("EXIBE_DISTANCIA");
            // Arredondar stands alone, with no Descricao or Exibe partner.
            this.Property(t => t.Arredondar).HasColumnName("ARREDONDAR");
            this.Property(t => t.DescricaoPlataforma).HasColumnName("DESCRICAO_PLATAFORMA");
            this.Property(t => t.ExibePlataforma).HasColumnName("EXIBE_PLATAFORMA");
            this.Property(t => t.DescricaoVeiculo).HasColumnName("DESCRICAO_VEICULO");
            this.Property(t => t.ExibeVeiculo).HasColumnName("EXIBE_VEICULO");
            // ExibeIcone maps to EXIBIR_ICONE rather than an EXIBE_ name. This flag and the two
            // identifier flags after it have no Descricao column.
            this.Property(t => t.ExibeIcone).HasColumnName("EXIBIR_ICONE");
            this.Property(t => t.ExibeIdentificadorLinha).HasColumnName("EXIBE_IDENTIFICADOR_LINHA");
            this.Property(t => t.ExibeIdentificadorVeiculo).HasColumnName("EXIBE_IDENTIFICADOR_VEICULO");
            // Ordem and Ordenacao are two separate columns, ORDEM and ORDENACAO, each mapped by
            // its own name.
            this.Property(t => t.Ordem).HasColumnName("ORDEM");
            this.Property(t => t.Ordenacao).HasColumnName("ORDENACAO");
            // These last two flags also have no Descricao counterpart and map directly to their
            // EXIBE_ columns.
            this.Property(t => t.ExibeChegadaTerminal).HasColumnName("EXIBE_CHEGADA_TERMINAL");
            this.Property(t => t.ExibeHorarioProxTerminal).HasColumnName("EXIBE_HORARIO_PROX_TERMINAL");

            // Relationships
            this.HasRequired(t => t.TemplateConfig)
                .WithMany(t => t.Colunas)
                .HasForeignKey(d => d.CodigoTemplateConfig);

        }
    }
}
