namespace SqlTools
{
    /// <summary>
    /// Структура расширения 'упорядоченный элемент'.
    /// </summary>
    public class OrderedItem
    {
        /// <summary>
        /// Holds query texts for inserting into a table and for reading from it.
        /// </summary>
        public string insert; // Запрос вставки значений в таблицу/
        public string from;   // Запрос получения данных из таблицы.

    }
}
