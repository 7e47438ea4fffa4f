using ZENNETO.StanderMobile.Utilites;
using WelvaVan;

/// <summary>
/// 综艺节目排序（日期新的在前）与按年月分组
/// </summary>
public class AlgorithmSortManager : Singleton<AlgorithmSortManager>
{
    public void QuickSortMaxSitcoms(SitcomsList[] arr, int low, int high)
    {
        if (low >= high)
            return;
        SitcomsList pivot = arr[low];
        int i = low, j = high;
        while (i < j)
        {
            while (i < j && string.CompareOrdinal(arr[j].vodDate, pivot.vodDate) <= 0) j--;
            arr[i] = arr[j];
            while (i < j && string.CompareOrdinal(arr[i].vodDate, pivot.vodDate) >= 0) i++;
            arr[j] = arr[i];
        }
        arr[i] = pivot;
        QuickSortMaxSitcoms(arr, low, i - 1);
        QuickSortMaxSitcoms(arr, i + 1, high);
    }

    /// <summary>
    /// 按排好序的数组分年、月，记下每月的起止索引
    /// </summary>
    public SitcomsGroup GroupingSitcoms(SitcomsList[] arr)
    {
        SitcomsGroup group = new SitcomsGroup();
        YearGroup year = null;
        MonthGroup month = null;
        for (int i = 0; i < arr.Length; i++)
        {
            SitcomsList item = arr[i];
            string date = new string(System.Array.FindAll((item.vodDate ?? "").ToCharArray(), char.IsDigit)).PadRight(8, '0');
            item.markIndex = i;
            item.Year = date.Substring(0, 4);
            item.Month = date.Substring(4, 2);
            item.Date = date.Substring(6, 2);
            if (year == null || year.Year != item.Year)
            {
                year = new YearGroup { Year = item.Year };
                group.yearGroup.Add(year);
                month = null;
            }
            if (month == null || month.Month != item.Month)
            {
                month = new MonthGroup { Month = item.Month, startIndex = i };
                year.monthGroup.Add(month);
            }
            month.endIndex = i;
        }
        return group;
    }
}
