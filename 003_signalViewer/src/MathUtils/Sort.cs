/*
 * Sorts a double array in place with a recursive quicksort while permuting a parallel index array
 * the same way, so the caller learns where each sorted value came from. The SortOperation instance
 * decides the order: ASCENDANT puts smaller values first and DESCENDENT puts larger ones first.
 * multiQuickSort uses the resulting indexes to reorder further arrays so they stay paired with the
 * sorted one.
 */
using System;

namespace signalViewer.MathUtils
{
    class Sort
    {
        /// <summary>
        /// Sorts arr[low..high] inclusive and swaps indexes at the same positions, so indexes must
        /// be at least as long as arr.
        /// </summary>
        public static void quickSort(double[] arr, int[] indexes, int low, int high, SortOperation operation)
        {
            if (arr == null || arr.Length == 0)
                return;

            if (low >= high)
                return;

            // pick the pivot
            int middle = low + (high - low) / 2;
            // The middle element's value is copied, so it stays the reference value even after
            // swaps move that element.
            double pivot = arr[middle];

            // make left < pivot and right > pivot
            int i = low, j = high;
            while (i <= j)
            {
                // Scans right over values that belong before the pivot, stopping on the pivot
                // value itself or on anything that belongs after it.
                while (operation.isLower(arr[i], pivot))
                {
                    if(arr[i] == pivot)
                           break;
                    i++;
                }

                // Scans left over values that belong strictly after the pivot. Equal values stop
                // the scan so they can be swapped, which keeps both cursors moving when many
                // values repeat.
                while (!operation.isLower(arr[j], pivot) && arr[j] != pivot)
                {
                    j--;
                }

                if (i <= j)
                {
                    // swap
                    double tmp = arr[i];
                    int tmpI = indexes[i];

                    arr[i] = arr[j];
                    arr[j] = tmp;

                    indexes[i] = indexes[j];
                    indexes[j] = tmpI;

                    // After the swap both cursors move on, so the loop ends with j < i and the two
                    // ranges recursed on below do not overlap.
                    i++;
                    j--;
                }
            }

            // recursively sort lower half
            if (low < j)
                quickSort(arr, indexes, low, j, operation);

            // recursively sort upper half
            if (high > i)
                quickSort(arr, indexes, i, high, operation);
        }

        /// <summary>
        /// Sorts arr in place and returns, for each sorted slot, the original position of its
        /// value. For example, [3, 1, 2] sorted ascending becomes [1, 2, 3] with indexes [1, 2, 0].
        /// </summary>
        public static int[] quickSort(double[] arr, SortOperation operation)
        {
            int[] indexes = ArraysUtils.linspace(0, arr.Length - 1, 1);
            quickSort(arr, indexes, 0, arr.Length - 1, operation);
            return indexes;
        }

        /// <summary>
        /// Each dependent array must have the same length as sortBy, or reorderArrayByIndexes
        /// throws.
        /// </summary>
        public static int[] multiQuickSort(double[] sortBy, SortOperation operation, params double[][] dependentArrays)
        {
            int[] newIndexes = quickSort(sortBy, operation);

            int length = dependentArrays.Length;
            for (int i = 0; i < length; i++)
                reorderArrayByIndexes(dependentArrays[i], newIndexes);

            return newIndexes;
        }

        public static void reorderArrayByIndexes(double[] array, int[] newIndexes)
        {
            if (array == null || newIndexes == null)
                throw new NullReferenceException("Array(s) are null!");
            if (array.Length == 0 || newIndexes.Length == 0)
                throw new ArgumentException("Arrays are empty!");
            if (array.Length != newIndexes.Length)
                throw new ArgumentException("Arrays do not have the same length!");

            double[] sortedArray = new double[array.Length];
            for (int i = 0; i < array.Length; i++)
                sortedArray[i] = array[newIndexes[i]];
            sortedArray.CopyTo(array, 0);
        }
        

        /// <summary>
        /// Interface represents sorted oeprtation used in the sorting algorithm.
        /// It can be ascendant or descendant sorting. More cretaion possibilities.
        /// </summary>
        public interface SortOperation
        {
            bool isLower(double value, double pivot);
        }

        public static SortOperation DESCENDENT = new SortOperationDescendent();
        public static SortOperation ASCENDANT = new SortOperationAscendent();

        public class SortOperationDescendent : SortOperation
        {
            public bool isLower(double value, double pivot)
            {
                // Treating larger values as "lower" places them first, which gives descending
                // order.
                return value > pivot;
            }
        }

        public class SortOperationAscendent : SortOperation
        {
            public bool isLower(double value, double pivot)
            {
                return value < pivot;
            }
        }
    }
}
