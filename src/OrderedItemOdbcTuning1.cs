namespace SqlTools
{
    /// <summary>
    /// Структура расширения 'упорядоченный элемент для работы с тюнингом odbc соединения'.
    /// </summary>
    public class OrderedItemOdbcTuning1
    {

        /// <summary>
        /// Each field holds the text of the query that lists one kind of database object for an
        /// ODBC connection.
        /// </summary>
        public string triggers;			// Запрос получения триггеров.
        public string storeprocedure;	// Запрос получения store procedures.
        public string views;			// Запрос получения вьюх.
        public string indexes;			// Запрос получения индексов.
        public string tables;			// Запрос получения таблиц.
        /// <summary>
        /// The two stored-procedure name and source queries are marked in the existing comments as
        /// Oracle-specific.
        /// </summary>
        public string storeprocedurename; // Запрос получения имен store procedures. (Оракл).
        public string storeproceduresource; // Запрос получения исходного кода store procedures. (Оракл).
    }
}
